/*
 * Builds the shape table of a style file from all of its lines. GetShapeLines groups lines into
 * blocks, each starting with a "[name]" line and running until the next line that starts with "["
 * or "<", or to the end of the file. ParseLine turns each body line into a LINE, AREA, CIRCLE or
 * TEXT item, and CreateShapeInfos joins the two steps into a dictionary from name to items. Lines
 * outside a block are ignored, so the caller can pass the whole file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// スタイルファイルシェイプ定義を表現するクラス
    /// (スタイルファイルのSHAPEキーワードの記述を情報として保持する)。
    /// </summary>
    internal static class ShapeInfo
    {
        /// <summary>
        /// ストリーム全行から各シェイプのリストを作成する。
        /// </summary>
        /// <param name="lines">ストリームの全行</param>
        /// <returns>シェイプ名ごとの記述行</returns>
        private static Dictionary<string, string[]> GetShapeLines(string[] lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }

            // Maps each shape name to its body lines, in file order.
            var shapeLines = new Dictionary<string, string[]>();
            string currentName = null;

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                // Any line starting with "[" opens a block, even outside the <SHAPE> section.
                if (line.StartsWith("["))
                {
                    //シェイプ情報の最初の行を検出
                    currentName = line.TrimStart('[').TrimEnd(']');
                    // All leading "[" and trailing "]" are trimmed, so "[[A]]" gives "A" and "[]"
                    // gives an empty name, which throws.
                    if (currentName.Length == 0)
                    {
                        throw new System.FormatException("Shapeの名称が空です。１文字以上の名称を記述してください。[" + lines[i] + "]");
                    }

                    List<string> bodyLines = new List<string>();
                    // Body lines are consumed here, and each i++ moves the outer loop past them so
                    // they are not read again.
                    for (int j = i + 1; j < lines.Length; j++)
                    {
                        line = lines[j];
                        // A following header or section tag ends the block, and the outer loop
                        // reads that line next. A header followed directly by another gives an
                        // empty array, and a repeated name makes Add throw ArgumentException.
                        if (line.StartsWith("[") || line.StartsWith("<"))
                        {
                            shapeLines.Add(currentName, bodyLines.ToArray());
                            break;
                        }
                        else
                        {
                            bodyLines.Add(line);
                            i++;
                            // A block that runs to the last line of the file is stored here. A
                            // header that is itself the last line gets no entry.
                            if (j == (lines.Length - 1))
                            {
                                shapeLines.Add(currentName, bodyLines.ToArray());
                            }
                        }
                    }
                }
            }
            return shapeLines;
        }

        /// <summary>
        /// シェイプ行の要素記述をパースして、シェイプ内側要素のインスタンスを作る。
        /// ただし、要素記号は LINE, AREA, CIRCLE, TEXT の４種のみで、
        /// それ以外の記述で始まるシェイプコードはエラー。
        /// </summary>
        /// <param name="shapeName">シェイプ名称</param>
        /// <param name="line">
        /// シェイプ行の記述
        /// </param>
        /// <returns>シェイプ内側要素</returns>
        private static CF2KItem ParseLine(string shapeName, string line)
        {
            if (shapeName == null)
            {
                throw new System.ArgumentNullException("shapeName");
            }
            if (0 == shapeName.Length)
            {
                throw new System.ArgumentException("shapeName が空です");
            }
            if (line == null)
            {
                throw new System.ArgumentNullException("line");
            }
            if (0 == line.Length)
            {
                throw new System.ArgumentException("line が空です");
            }
            // Fields are split on every comma, so no field can contain a comma.
            string[] items = line.Split(',');
            string eleCode = items[0];  //要素記号
            int layerIndex = 0;         //STYLEファイルではレイヤインデックスは使わないので常に0
            string styleName = null;    //STYLEファイルではスタイルエレメントは使わないので常にnull
            // The pen and brush names are read before the type is checked, so any line with fewer
            // than three fields throws IndexOutOfRangeException.
            string penName = items[1];
            string brushName = items[2];

            switch (eleCode)
            {
                case "LINE": //折線要素
                case "AREA": //面要素
                    {
                        // At least eight fields are needed: code, pen, brush, a fourth field that
                        // is not read for these types, and at least two XY pairs starting at index
                        // 4.
                        if (items.Length < 8)   //FontInf以後のセル値は要素記号によって変わる
                        {
                            throw new System.FormatException("シェイプの内部図形の記述が不足しています。([" + shapeName + "] " + line + ")");
                        }
                        // The coordinates must come in pairs. For example, "LINE,P,B,F,0,0,10,10"
                        // has 8 fields and gives the points (0,0) and (10,10), while a ninth field
                        // throws.
                        if ((items.Length - 4) % 2 != 0)
                        {
                            throw new System.FormatException("座標XYの個数が２個ずつではありません。([" + shapeName + "] " + line + ")");
                        }
                        var coords = new CF2KPoints();
                        for (int i = 4; i < items.Length; i += 2)
                        {
                            double x = Convert.ToDouble(items[i]);
                            double y = Convert.ToDouble(items[i + 1]);
                            coords.Add(x, y);
                        }
                        // A LINE item takes only the pen name, and the brush field is ignored.
                        if (eleCode == "LINE")
                        {
                            return new ItemLine
                            (
                                layerIndex, styleName,
                                penName,
                                coords
                            );
                        }
                        return new ItemArea
                        (
                            layerIndex, styleName,
                            penName, brushName,
                            coords
                        );
                    }
                case "CIRCLE": //円要素
                    {
                        // A circle reads fields 3 to 5 as centre X, centre Y and radius. There is
                        // no count check, so fewer than six fields throws
                        // IndexOutOfRangeException, and any extra fields are ignored.
                        XY center = new XY(
                            Convert.ToDouble(items[3]),     //円の中心点X
                            Convert.ToDouble(items[4])      //円の中心点Y
                        );
                        double radius = Convert.ToDouble(items[5]); //半径
                        return new ItemCircle
                        (
                            layerIndex, styleName,
                            penName, brushName,
                            center, radius
                        );
                    }
                case "TEXT": //文字要素
                    {
                        string fontName = items[3];       //フォント名称
                        XY coordText = new XY(
                            Convert.ToDouble(items[4]),     //文字列を表示する座標X(mm)
                            Convert.ToDouble(items[5])      //文字列を表示する座標Y(mm)
                        );
                        // An empty size, base or angle field becomes null. The line needs at least
                        // ten fields, since the text is read from field 9.
                        double? size = (items[6].Length == 0) ? null : (double?)Convert.ToDouble(items[6]); //サイズ（文字高(mm)） 
                        // The base position is read as a byte, so a value above 255 throws
                        // OverflowException before the cast to TEXTBASE.
                        TEXTBASE? baseMode = (items[7].Length == 0) ? null : (TEXTBASE?)Convert.ToByte(items[7]); //基点位置
                        double? angle = (items[8].Length == 0) ? null : (double?)Convert.ToDouble(items[8]); //回転角度(度) 

                        // Only field 9 is taken as the text, so anything after another comma is
                        // dropped.
                        string text = items[9];
                        return new ItemText
                        (
                            layerIndex, styleName,
                            penName,
                            angle,
                            fontName,
                            size,
                            baseMode,
                            null, null,
                            text,
                            coordText
                        );
                    }
                default:
                    break;
            }
            // The type codes must match exactly, case included; anything else throws
            // FormatException.
            throw new System.FormatException("シェイプの要素図形の先頭のタイプ名が不正です。[" + shapeName + "] " + line + "]");
        }

        /// <summary>
        /// ストリームから読み取った全行の内容を解析してシェイプを再構築する。
        /// </summary>
        /// <param name="linesAll">ストリームから読み取った全行</param>
        /// <returns>シェイプ名ごとの要素配列</returns>
        public static Dictionary<string, CF2KItem[]> CreateShapeInfos(string[] linesAll)
        {
            if (linesAll == null)
            {
                throw new ArgumentNullException("linesAll");
            }
            // The header and body rules of GetShapeLines apply to the whole file here.
            var dictLines = GetShapeLines(linesAll);

            var dict = new Dictionary<string, CF2KItem[]>();
            foreach (var kv in dictLines)
            {
                var shapeName = kv.Key;
                // Each body line is parsed with its shape name, so errors name the shape, and
                // ToArray parses all lines before the entry is added.
                var items = kv.Value.Select((string line) => ParseLine(shapeName, line)).ToArray();
                // The names come from a dictionary, so Add cannot find a duplicate here.
                dict.Add(shapeName, items);
            }
            return dict;
        }
    }
}
