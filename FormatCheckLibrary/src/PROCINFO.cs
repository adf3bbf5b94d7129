/*
 * Plain data holders for one check run. PROCINFO bundles the enabled checks, the header file
 * location, the log mode and execution info for each extension. LOGTABLE holds one log line, and
 * INSP_RESULT_INFO collects record counts and error and warning tallies for each check category.
 * All fields are public and changed directly. INSP_RESULT_INFO's count lists stay null until Init
 * is called, so Init has to run before they are used.
 */
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 制御情報クラス：チェック対象の地区とチェック内容
    /// </summary>
    public class PROCINFO
    {
        /// <summary>チェックフラグ</summary>
        public CHECKFLAG m_objCheckFlag = new CHECKFLAG();

        /// <summary>ヘッダーファイルのあるフォルダ（ログの出力先）</summary>
        public string m_strBasePath = "";

        /// <summary>ヘッダーファイル名</summary>
        public string m_strHeadFileName = "";

        /// <summary>ログファイルクリアフラグ（true：上書き、false：追記）</summary>
        public bool m_bLogFileClearFlag;

        /// <summary>拡張子ごとの実行情報</summary>
        public Dictionary<string, EXECINFO> m_objExecInfoDic = new Dictionary<string, EXECINFO>();
    }

    /// <summary>
    /// チェックフラグ：falseのチェックはログ情報に登録しない
    /// </summary>
    public class CHECKFLAG
    {
        /// <summary>
        /// There is one flag per check category; all default to false, so every check is off until
        /// it is set.
        /// </summary>
        public bool m_bKeishikiChkFlag;     //形式チェック
        public bool m_bSyoshikiChkFlag;     //書式チェック
        public bool m_bHedChkFlag;          //ヘッダー図形チェック
        public bool m_bMapChkFlag;          //地図番号情報チェック
        public bool m_bPntChkFlag;          //筆界点情報チェック
        public bool m_bTcpChkFlag;          //図根点情報チェック
        public bool m_bPolChkFlag;          //筆・長狭物図形情報チェック
        public bool m_bAtrChkFlag;          //筆属性情報チェック
        public bool m_bCosChkFlag;          //共有者情報チェック
        public bool m_bUndChkFlag;          //筆未構成筆属性情報チェック
        public bool m_bLinChkFlag;          //仮行政界線情報チェック
        public bool m_bHedMapChkFlag;       //地区別-地図番号情報チェック
        public bool m_bPntMapChkFlag;       //筆界点-地図番号情報チェック
        public bool m_bPntPolChkFlag;       //筆界点-筆・長狭物図形情報チェック
        public bool m_bPntTcpChkFlag;       //筆界点-図根点情報チェック
        public bool m_bPntLinChkFlag;       //筆界点-仮行政界線情報チェック
        public bool m_bFigZokChkFlag;       //筆属性-筆・長狭物図形情報チェック
        public bool m_bZokChkFlag;          //筆属性-共有者情報チェック
        public bool m_bHedPolChkFlag;       //地区別-筆・長狭物図形情報チェック
    }

    /// <summary>
    /// 実行情報：対象ファイル名とデータ件数
    /// </summary>
    public class EXECINFO
    {
        public string m_strFileName = "";   //対象ファイル名
        public int m_iDataCnt;              //データ件数
    }

    /// <summary>
    /// ログ情報テーブル：ログ１件分
    /// </summary>
    class LOGTABLE
    {
        public int m_iKensaNo;              //検査番号（InspNo）
        public int m_iKubun;                //区分（ErrorKind）
        public string m_strExt;             //拡張子
        public int m_iLineNo;               //エラー行
        public string m_strItemName;        //エラー項目名
        public string m_strMessage;         //エラーメッセージ

        /// <summary>
        /// Resets the entry to zeros and empty strings so it can be reused; before the first call
        /// the string fields are null.
        /// </summary>
        public void Init()
        {
            m_iKensaNo = 0;
            m_iKubun = 0;
            m_strExt = "";
            m_iLineNo = 0;
            m_strItemName = "";
            m_strMessage = "";
        }
    }

    /// <summary>
    /// チェック結果情報：ファイルごとのデータ件数とチェック区分ごとのエラー／注意件数
    /// </summary>
    public class INSP_RESULT_INFO
    {
        /// <summary>
        /// The counts default to 0 and are set to 0 again by Init.
        /// </summary>
        public int m_iHedCnt;               //地区別情報
        public int m_iAtrCnt;               //筆属性情報
        public int m_iPolCnt;               //筆・長狭物図形情報
        public int m_iMapCnt;               //地図番号情報
        public int m_iCosCnt;               //共有者情報
        public int m_iPntCnt;               //筆界点情報
        public int m_iTcpCnt;               //図根点情報
        public int m_iUndCnt;               //筆未構成筆属性情報
        public int m_iLinCnt;               //仮行政界線情報
        public int m_iErrCnt;               //エラー件数の合計
        public List<int> m_objErrorCntList;     //チェック区分ごとのエラー件数
        public List<int> m_objWarningCntList;   //チェック区分ごとの注意件数

        public void Init()
        {
            m_iHedCnt = m_iAtrCnt = m_iPolCnt = m_iMapCnt = m_iCosCnt = 0;
            m_iPntCnt = m_iTcpCnt = m_iUndCnt = m_iLinCnt = 0;
            m_iErrCnt = 0;
            // Both lists get one slot per member of InspNo.
            int count = System.Enum.GetValues(typeof(LogInfo.InspNo)).Length;
            // new List<int>(new int[count]) fills the list with count zeros, whereas new
            // List<int>(count) would only reserve capacity and leave it empty; Init replaces the
            // lists, so references held elsewhere keep the old counts.
            m_objErrorCntList = new List<int>(new int[count]);
            m_objWarningCntList = new List<int>(new int[count]);
        }
    }
}
