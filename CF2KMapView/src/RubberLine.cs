using System;

namespace FormatChecker {
    /// <summary>
    /// Used to record a 'virtual' line between two points on the Form
    /// this is NOT a WinForms Line object and is only used internally
    /// to maintain a list of Form based line locations
    /// </summary>
    struct RubberLine {
        public POINT Point1;
        public POINT Point2;

        /// <summary>
        /// Initiate a RubberLine
        /// </summary>
        public RubberLine(POINT p1, POINT p2) {
            Point1 = p1;
            Point2 = p2;
        }

        /// <summary>
        /// Test operator
        /// </summary>
        public static bool operator ==(RubberLine left, RubberLine right) {
            // Goes through Equals, so == also ignores endpoint order.
            return left.Equals(right);
        }

        /// <summary>
        /// Test operator
        /// </summary>
        public static bool operator !=(RubberLine left, RubberLine right) {
            return !(left == right);
        }

        /// <summary>
        /// Calculates the HashCode of a RubberLine
        /// </summary>
        public override int GetHashCode() {
            // XOR ignores operand order, so a line and its reverse get the same hash. Equals
            // treats them as equal, and hashed collections need equal lines to hash alike.
            return Point1.GetHashCode() ^ Point2.GetHashCode();
        }

        /// <summary>
        /// Test for equality two RubberLines
        /// </summary>
        /// <returns>True if the lines have identical locations</returns>
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (obj is RubberLine) {
                RubberLine r = (RubberLine)obj;
                bool b = (Point1.X == r.Point1.X && Point1.Y == r.Point1.Y && Point2.X == r.Point2.X && Point2.Y == r.Point2.Y);
                if (!b) {
                    // Falls back to comparing with the endpoints swapped, so a line drawn from B
                    // to A matches one drawn from A to B.
                    b = (Point2.X == r.Point1.X && Point2.Y == r.Point1.Y && Point1.X == r.Point2.X && Point1.Y == r.Point2.Y);
                }
                return b;
            }
            return false;
        }
    }
}
