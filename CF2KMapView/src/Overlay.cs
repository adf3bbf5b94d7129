/*
 * One map layer entry holding a name, a visibility flag, a style and a dataset, together with an
 * update flag. Setting Visible to a new value or DrawStyle to a different object sets the flag.
 * IsUpdated also reports the dataset's own flag, and setting it to false clears both.
 */
namespace FormatChecker
{
    /// <summary>
    /// マップ構成情報の制御コレクションのエントリ情報オブジェクトを制御する(コレクションの下位クラス)。
    /// </summary>
    public class Overlay
    {
        private CF2KStyle m_Style = null;
        private bool m_IsUpdated;
        /// <summary>
        /// 表示状態の取得／設定を行います。
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                if (m_Visible != value)
                {
                    // Assigning the current value again does not mark the layer as updated.
                    this.m_IsUpdated = true;
                }
                m_Visible = value;
            }
        }
        private bool m_Visible = true;
        /// <summary>
        /// レイヤ名称を取得／設定します。
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// 表示情報を取得／設定を行います。
        /// </summary>
        public CF2KStyle DrawStyle
        {
            get
            {
                return m_Style;
            }
            set
            {
                // Reference comparison means a new CF2KStyle object marks the layer even if its
                // contents are the same, while reloading the same object does not.
                if (!object.ReferenceEquals(m_Style, value))
                {
                    this.m_IsUpdated = true;
                }
                m_Style = value;
            }
        }
        public CF2KDatasets MapDocument
        {
            get;
            set;
        } = new CF2KDatasets();

        /// <summary>
        /// レイヤ更新フラグ(マップドキュメントの更新フラグの値も合わせて判定している)。
        /// </summary>
        internal bool IsUpdated
        {
            get
            {
                // The layer counts as updated if either its own flag or the dataset's flag is set.
                return this.m_IsUpdated || this.MapDocument.IsUpdated;
            }
            set
            {
                this.m_IsUpdated = value;
                // Setting true changes only the layer flag, while setting false also clears the
                // dataset's flag.
                if (!value)
                {
                    this.MapDocument.IsUpdated = false;
                }
            }
        }

    }
}
