/*
 * Reads a style file into five name-keyed tables: pens, brushes, fonts, feature definitions and
 * shapes. Load drops blank lines and '#' lines and clears the tables. It then walks the lines,
 * switching section whenever a line's first field is one of the five section tags, and hands each
 * line to the matching FromLine parser. The shape table is instead built once from all lines by
 * ShapeInfo.CreateShapeInfos. The Get methods then look names up: pens, brushes and fonts fall
 * back to a name-only default object, features to null and shapes to an empty array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// スタイルファイルの全スタイルを保持するクラス。
    /// </summary>
    public class CF2KStyle
    {
        #region フィールド
        /// <summary>ファイルペン列挙体</summary>
        public Dictionary<string, PenInfo> m_dictPenInfo = new Dictionary<string, PenInfo>();
        /// <summary>ファイルブラシ列挙体</summary>
        public Dictionary<string, BrushInfo> m_dictBrushInfo = new Dictionary<string, BrushInfo>();
        /// <summary>スタイルファイルフォント列挙体</summary>
        public Dictionary<string, FontInfo> m_dictFontInfo = new Dictionary<string, FontInfo>();
        /// <summary>スタイルファイル図形定義列挙体</summary>
        public Dictionary<string, FeatureInfo> m_dictFeatureInfo = new Dictionary<string, FeatureInfo>();
        /// <summary>スタイルファイルシェイプ列挙体</summary>
        public Dictionary<string, CF2KItem[]> m_dictShapeInfo = new Dictionary<string, CF2KItem[]>();
        #endregion

        #region 検索メソッド
        /// <summary>
        /// ペンの情報を名称から取得する。
        /// </summary>
        /// <param name="name">名称(スタイルファイルの1カラム目の内容</param>
        /// <returns>ペンの情報。</returns>
        public PenInfo GetPenInfo(string name)
        {
            // An empty name also throws ArgumentNullException, not ArgumentException, in each of
            // the lookups.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            PenInfo info;
            if (this.m_dictPenInfo.TryGetValue(name, out info))
            {
                return info;
            }

            // An undefined name still yields a pen that holds only the name and default values. It
            // is not added to the table, so each such call returns a new object.
            return new PenInfo(name);
        }
        /// <summary>
        /// ブラシの情報を名称から取得する。
        /// </summary>
        /// <param name="name">名称(スタイルファイルの1カラム目の内容</param>
        /// <returns>ブラシの情報。</returns>
        public BrushInfo GetBrushInfo(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            BrushInfo info;
            if (this.m_dictBrushInfo.TryGetValue(name, out info))
            {
                return info;
            }
            // As with pens, an unknown brush name gets a new default brush that is not stored.
            return new BrushInfo(name);
        }
        /// <summary>
        /// フォントの情報を名称から取得する。
        /// </summary>
        /// <param name="name">名称(スタイルファイルの1カラム目の内容</param>
        /// <returns>フォントの情報。</returns>
        public FontInfo GetFontInfo(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            FontInfo info;
            if (this.m_dictFontInfo.TryGetValue(name, out info))
            {
                return info;
            }
            // An unknown font name gets a new FontInfo with the default Windows font name and
            // TextBase.
            return new FontInfo(name);
        }
        /// <summary>
        /// 要素図形定義情報を名称から取得する。
        /// </summary>
        /// <param name="featureName">名称(スタイルファイルの1カラム目の内容</param>
        /// <returns>図形定義の情報。</returns>
        public FeatureInfo GetFeatureInfo(string featureName)
        {
            if (string.IsNullOrEmpty(featureName))
            {
                throw new ArgumentNullException("featureName");
            }
            FeatureInfo info;
            if (m_dictFeatureInfo.TryGetValue(featureName, out info))
            {
                return info;
            }
            // Unlike the other lookups, an unknown feature name gives null, so callers must check
            // the result.
            return null;
        }
        /// <summary>
        /// シェイプ情報を名称から取得する。
        /// <paramref name="clone"/>が true の場合は
        /// ディープクローンしたインスタンスを返します。
        /// </summary>
        /// <param name="name">シェイプ名称</param>
        /// <param name="clone">複製を返す場合に true</param>
        /// <returns>シェイプ情報(アイテム配列)</returns>
        public CF2KItem[] GetShapeInfo(string name, bool clone)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            CF2KItem[] items;
            // A load that failed before its shapes were parsed leaves no dictionary, and no shape.
            if (this.m_dictShapeInfo != null && this.m_dictShapeInfo.TryGetValue(name, out items))
            {
                // Without cloning, the stored array itself is returned, so changing it or its
                // items changes the loaded style.
                if (!clone)
                {
                    return items;
                }

                // Each item is copied by its own Clone into a new array, leaving the stored shape
                // untouched.
                return items.Select((CF2KItem item) => item.Clone()).ToArray();
            }
            // An unknown shape name gives a new empty array, never null.
            return new CF2KItem[0];
        }

        public FeatureInfo[] GetFeatureInfosAll()
        {
            // Features are sorted by ascending OrderNo. OrderBy is stable, so features with the
            // same OrderNo keep the dictionary's enumeration order, and OfType drops any null
            // values.
            return m_dictFeatureInfo.Values.OfType<FeatureInfo>().OrderBy(info => info.OrderNo).ToArray();
        }
        public FeatureInfo[] GetVisibleFeatureInfos()
        {
            // Keeps only features whose Visible flag is set, still in OrderNo order.
            return this.GetFeatureInfosAll().Where(info => info.Visible).ToArray();
        }
        public FeatureInfo[] GetSelectableFeatureInfos()
        {
            // A feature must be both visible and selectable; a selectable but hidden feature is
            // left out.
            return this.GetFeatureInfosAll().Where(info => info.Visible).Where(info => info.Selectable).ToArray();
        }
        #endregion

        #region 読込メソッド
        /// <summary>
        /// スタイルファイルをパースする。
        /// </summary>
        /// <param name="path">スタイルファイルのパス</param>
        public void Load(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            // Lines are trimmed, and empty lines and lines starting with '#' are removed before
            // any parsing. The same filtered array is later passed whole to the shape parser.
            string[] linesAll =
                (from line in File.ReadAllLines(path)
                 select line.Trim() into line
                 where line.Length > 0 && !line.StartsWith("#")
                 select line).ToArray();

            // The tables are cleared only after the file has been read, so a failed read keeps the
            // previous contents. A FormatException in the loop below leaves only the lines parsed
            // before it.
            this.m_dictPenInfo.Clear();
            this.m_dictBrushInfo.Clear();
            this.m_dictFontInfo.Clear();
            this.m_dictFeatureInfo.Clear();
            // Null marks the shapes as not yet parsed; the <SHAPE> case checks this so it parses
            // them only once.
            this.m_dictShapeInfo = null;

            string currentSection = null;
            string[] sections = new string[] { "<PEN>", "<BRUSH>", "<FONT>", "<SHAPE>", "<FEATURE>" };

            foreach (var line in linesAll)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                if (line[0] == '#')
                {
                    continue;
                }

                var items = line.Split(',');
                // A line switches section only when its first field equals a tag exactly, case
                // included; "<pen>" would be parsed as data.
                if (sections.Any(name => name == items[0]))
                {
                    currentSection = items[0];
                    continue;
                }

                // Lines before the first tag have a null section and fall to the default case,
                // which skips them.
                switch (currentSection)
                {
                    case "<PEN>":
                        {

                            // A second definition with the same name throws FormatException
                            // instead of replacing the first.
                            PenInfo info = PenInfo.FromLine(line);
                            if (this.m_dictPenInfo.ContainsKey(info.Name))
                            {
                                throw new System.FormatException("指定名称のキーを持つペン名は既に登録済です。(" + info.Name + ")");
                            }
                            this.m_dictPenInfo.Add(info.Name, info);
                        }
                        break;
                    case "<BRUSH>":
                        {
                            // Brush names must be unique within the file, as pen names are.
                            BrushInfo info = BrushInfo.FromLine(line);
                            if (this.m_dictBrushInfo.ContainsKey(info.Name))
                            {
                                throw new System.FormatException("指定名称のキーを持つブラシは既に登録済です(" + info.Name + ")");
                            }
                            this.m_dictBrushInfo.Add(info.Name, info);
                        }
                        break;
                    case "<FONT>":
                        {
                            // Font names must be unique within the file.
                            FontInfo info = FontInfo.FromLine(line);
                            if (this.m_dictFontInfo.ContainsKey(info.Name))
                            {
                                throw new System.FormatException("指定名称のキーを持つフォントは既に登録済です(" + info.Name + ")");
                            }
                            this.m_dictFontInfo.Add(info.Name, info);
                        }
                        break;
                    case "<SHAPE>":

                        //各行指定で、[SHAPE名],以下要素コード…と複数行記述してくるので上記の中で最初
                        //に処理を行うのは１回だけにする。
                        if (this.m_dictShapeInfo != null)
                        {
                            continue;
                        }
                        // CreateShapeInfos scans every line of the file, not just this section,
                        // and collects each "[name]" block wherever it appears. Later lines of the
                        // <SHAPE> section are then skipped by the check above.
                        this.m_dictShapeInfo = ShapeInfo.CreateShapeInfos(linesAll);
                        break;
                    case "<FEATURE>":
                        {
                            // Feature names must be unique, although their OrderNo values may
                            // repeat.
                            FeatureInfo info = FeatureInfo.FromLine(line);
                            if (this.m_dictFeatureInfo.ContainsKey(info.Name))
                            {
                                throw new System.FormatException("同じ地物名を持つ定義が既に登録済です(" + info.Name + ")");
                            }
                            this.m_dictFeatureInfo.Add(info.Name, info);
                        }
                        break;
                    default:
                        continue;
                }
            }
            // A file with no <SHAPE> section still ends with an empty shape table rather than
            // null.
            if (this.m_dictShapeInfo == null)
            {
                this.m_dictShapeInfo = new Dictionary<String, CF2KItem[]>();
            }
        }
        #endregion
    }
}
