/*
 * Collects the error and warning records produced by the format checks into one static list shared
 * by the whole process, then hands them back as a Shift-JIS CSV log file, as counts per check, and
 * one record at a time. LogInit must run before any record is written, because it stores the
 * check-flag settings that RegLogInfo reads, and it empties the record list, the extension list
 * and the read cursor. LogWrite and LogWriteInsert both pass to RegLogInfo. RegLogInfo drops
 * records whose check group is switched off, looks up the message text from the ErrMess attribute,
 * and either appends the record or inserts it in order. The output methods only read the list,
 * apart from GetLogData, which moves a shared cursor that only LogInit resets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
namespace FormatChecker
{
    /// <summary>
    /// LogInfoクラス：エラー／注意メッセージ関数、ログファイル出力、各チェック結果情報提供
    /// </summary>
    public class LogInfo
    {

        #region : エラー／注意メッセージ列挙型

        /// <summary>
        /// The logged text comes from the MessageAttribute on each member, which RegLogInfo reads
        /// by reflection, not from the member name. Several members carry identical text, such as
        /// the two coordinate-duplicate messages. They stay separate members so that each check can
        /// name its own case. Every member needs exactly one MessageAttribute, because RegLogInfo
        /// reads the first element of the attribute array without checking it.
        /// </summary>
        public enum ErrMess : int
        {
            /// <summary>表示なし</summary>
            [MessageAttribute("")]
            エラー表示なし,

            /// <summary>記録されている項目数が正しくない</summary>
            [MessageAttribute("記録されている項目数が正しくありません。")] 
            記録されている項目数が正しくありません,

            /// <summary>ファイルごとの記録内容が指定書式と異なる</summary>
            [MessageAttribute("記録されている値が指定のデータ型と異なります。")] 
            記録されている値が指定のデータ型と異なります,

            /// <summary>記録データが指定書式型と異なるため該当レコードを無効と判定</summary>
            [MessageAttribute("記録されている値が指定のデータ型と異なるため、該当レコードを無効とします。")] 
            記録されている値が指定のデータ型と異なるため該当レコードを無効とします,

            /// <summary>ファイルごとの記録データがブランク</summary>
            [MessageAttribute("データが格納されていません。")] 
            データが格納されていません,

            /// <summary>ファイルが存在しないエラー</summary>
            [MessageAttribute("ファイルが見つかりません。")] 
            ファイルが見つかりません,

            /// <summary>ファイル命名規則エラー</summary>
            [MessageAttribute("ファイル名が指定様式と異なります。")]
            ファイル名が指定様式と異なります,

            /// <summary>記録データが指定範囲外のエラー</summary>
            [MessageAttribute("記録されている値が指定範囲外です。")] 
            記録されている値が指定範囲外です,

            /// <summary>日付の型式エラー</summary>
            [MessageAttribute("日付の型式が正しくありません。")] 
            日付の型式が正しくありません,
         
            /// <summary>
            /// There is no summary here, but the attribute text is what gets logged, exactly as
            /// written. Renaming the member does not change the message, and editing the text does
            /// not change the name callers use.
            /// </summary>
            [MessageAttribute("地番の書式が正しくありあません。")] 
            地番の書式が正しくありあません,

            /// <summary>地番にアルファベットが使用されています。</summary>
            [MessageAttribute("（注意）地番にアルファベットが使用されています。")] 
            注意＿地番にアルファベットが使用されています,

            /// <summary>設定基準以外の地番が仮地番として使用されている</summary>
            [MessageAttribute("（注意）設定基準以外の地番が仮地番として使用されています。")] 
            注意＿設定基準以外の地番が仮地番として使用されています,

            /// <summary>注意データがブランクとなっている</summary>
            [MessageAttribute("（注意）内容がブランクとなっています（明解でない場合は省略できます）。")] 
            注意＿内容がブランクとなっています,
 
            /// <summary>市区町村コードとファイル名の不一致</summary>
            [MessageAttribute("ファイル名と市区町村コードが一致していません。")]
            ファイル名と市区町村コードが一致していません,

            /// <summary>バージョンが異なる</summary>
            [MessageAttribute("バージョンが異なります。")] 
            バージョンが異なります,

            /// <summary>街区番号が設定されていません。</summary>
            [MessageAttribute("街区番号が設定されていません。")]
            街区番号が設定されていません,

            /// <summary>街区番号が重複しています。</summary>
            [MessageAttribute("街区番号が重複しています。")]
            街区番号が重複しています,

            /// <summary>複数の座標系</summary>
            [MessageAttribute("（注意）複数の座標系が記録されています。")] 
            注意＿複数の座標系が記録されています,

            /// <summary>地図番号が設定基準に適合しない</summary>
            [MessageAttribute("地図番号の書式が正しくありません。")] 
            地図番号の書式が正しくありません,

            /// <summary>図郭の記録サイズ不一致</summary>
            [MessageAttribute("図郭のサイズが 30㎝×40㎝ で記録されていません。")]
            図郭のサイズが30＿40で記録されていません,

            /// <summary>図郭の記録サイズ不一致</summary>
            [MessageAttribute("図郭のサイズが 30㎝×40㎝ もしくは、25㎝×35㎝ で記録されていません。")]
            図郭のサイズが30＿40もしくは25＿35で記録されていません,

            /// <summary>筆界点名歴重複</summary>
            [MessageAttribute("筆界点名称が重複しています。")] 
            筆界点名称が重複しています,

            /// <summary>筆界点座標重複</summary>
            [MessageAttribute("座標値が重複しています。")] 
            筆界点座標値が重複しています,

            /// <summary>図根点名歴重複</summary>
            [MessageAttribute("図根点名称が重複しています。")] 
            図根点名称が重複しています,

            /// <summary>図根点座標重複</summary>
            [MessageAttribute("座標値が重複しています。")] 
            図根点座標値が重複しています,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 1(基本三角点) の場合、等級又は次数は 0～3 です。")]
            図根点種別が1＿基本三角点＿の場合＿等級又は次数は0＿3です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 4(地籍図根三角点) の場合、等級又は次数は 0～3 です。")]
            図根点種別が4＿地籍図根三角点＿の場合＿等級又は次数は0＿3です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 5(地籍図根多角点) の場合、等級又は次数は 0～3 です。")]
            図根点種別が5＿地籍図根多角点＿の場合＿等級又は次数は0＿3です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 6(細部図根点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が6＿細部図根点＿の場合＿等級又は次数は0＿2です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 7(細部放射点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が7＿細部放射点＿の場合＿等級又は次数は0＿2です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が11(電子基準点) の場合、等級又は次数は 1 です。")]
            図根点種別が11＿電子基準点＿の場合＿等級又は次数は1です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が16(都市部官民境界基本三角点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が16＿都市部官民境界基本三角点＿の場合＿等級又は次数は0＿2です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が17(都市部官民境界基本多角点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が17＿都市部官民境界基本多角点＿の場合＿等級又は次数は0＿2です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 18(都市部官民境界基本細部点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が18＿都市部官民境界基本細部点＿の場合＿等級又は次数は0＿2です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 19(山村境界基本三角点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が19＿山村境界基本三角点＿の場合＿等級又は次数は0＿2です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 20(山村境界基本多角点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が20＿山村境界基本多角点＿の場合＿等級又は次数は0＿2です,

            /// <summary>等級／次数のエラー</summary>
            [MessageAttribute("図根点種別が 21(山村境界基本細部点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が21＿山村境界基本細部点＿の場合＿等級又は次数は0＿2です,


            /// <summary>筆長狭物図形地番重複チェック</summary>
            [MessageAttribute("地番が重複しています。")]
            筆＿長狭物図形地番が重複しています,

            /// <summary>ポリゴン構成チェック</summary>
            [MessageAttribute("筆界点数と記録されている筆界点の数が一致しません。")] 
            筆界点数と記録されている筆界点の数が一致しません,

            /// <summary>ポリゴン構成チェック</summary>
            [MessageAttribute("筆図形の始点と終点の名称が異なります。")] 
            筆図形の始点と終点の名称が異なります,

            /// <summary>ポリゴン構成チェック</summary>
            [MessageAttribute("筆図形の終点の線分種別が 0（最終点）となっていません。")]
            筆図形の終点の線分種別が0最終点＿となっていません,

            /// <summary>ポリゴン構成チェック</summary>
            [MessageAttribute("往復線分の線分種別が 5（区切線）となっていません。")]
            往復線分の線分種別が5＿区切線＿となっていません,

            /// <summary>ポリゴン構成チェック</summary>
            [MessageAttribute("街区図形の始点と終点の名称が異なります。")] 
            街区図形の始点と終点の名称が異なります,

            /// <summary>ポリゴン構成チェック</summary>
            [MessageAttribute("街区図形の地番が重複しています。")] 
            街区図形の地番が重複しています,

            /// <summary>筆属性重複地番チェック</summary>
            [MessageAttribute("地番が重複しています。")] 
            地番が重複しています,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("地図番号数と記録されている地図番号の数が一致しません。")]
            地図番号数と記録されている地図番号の数が一致しません,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("地図番号が記録されていません。")] 
            地図番号が記録されていません,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("地目は 0～24、81～92 です。")] 
            地目は0＿24＿81＿92です,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("筆状態が 1(筆) の場合、地目は 0～24 です。")] 
            筆状態が1＿筆＿の場合＿地目は0＿24です,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("筆状態が 4(表示登記) の場合、地目は 0～24 です。")] 
            筆状態が4＿表示登記＿の場合＿地目は0＿24です,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("筆状態が 3(筆界未定地) の場合、地目は 0 です。")] 
            筆状態が3＿筆界未定地＿の場合＿地目は0です,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("筆状態が 6(長狭物) の場合、地目は 81～92 です。")]
            筆状態が6＿長狭物＿の場合＿地目は81＿92です,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("筆状態が 6(長狭物)および 3(筆界未定地)以外の場合、所有者コードが必要です。")]
            筆状態が6＿長狭物＿および3＿筆界未定地＿以外の場合＿所有者コードが必要です,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("筆状態が 6(長狭物)および 3(筆界未定地)以外の場合、所有者氏名が必要です。")]
            筆状態が6＿長狭物＿および3＿筆界未定地＿以外の場合＿所有者氏名が必要です,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("（注意）現地確認不能地が存在しません。")] 
            注意＿現地確認不能地が存在しません,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("（注意）街区番号が地区別情報と異なります。")] 
            注意＿街区番号が地区別情報と異なります,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("筆状態が 6(長狭物)、3(筆界未定地)、10(街区境界未定)以外の場合、所有者コードが必要です。")]
            筆状態が6＿長狭物＿および3＿筆界未定地＿および10＿街区境界未定＿以外の場合＿所有者コードが必要です,

            /// <summary>筆属性地図番号チェック</summary>
            [MessageAttribute("筆状態が 6(長狭物)、3(筆界未定地)、10(街区境界未定)以外の場合、所有者氏名が必要です。")]
            筆状態が6＿長狭物＿および3＿筆界未定地＿および10＿街区境界未定＿以外の場合＿所有者氏名が必要です,

            /// <summary>筆界未定構成筆属性重複地番チェック</summary>
            [MessageAttribute("筆界未定仮地番が重複しています。")] 
            筆界未定仮地番が重複しています,

            /// <summary>筆界未定構成筆属性地番数チェック</summary>
            [MessageAttribute("筆界未定地番が重複しています。")] 
            筆界未定地番が重複しています,

            /// <summary>筆界未定構成筆属性地番数チェック</summary>
            [MessageAttribute("筆界未定地番数と記録されている筆界未定地番の数が一致しません。")]
            筆界未定地番数と記録されている筆界未定地番の数が一致しません,

            /// <summary>筆界未定構成筆属性地番数チェック</summary>
            [MessageAttribute("地目は 0～24、81～92 です。")] 
            筆未＿地目は0＿24＿81＿92です,

            /// <summary>筆界未定構成筆属性地番数チェック</summary>
            [MessageAttribute("筆状態が 1(筆) の場合、地目は 0～24 です。")] 
            筆未＿筆状態が1＿筆＿の場合＿地目は0＿24です,

            /// <summary>筆界未定構成筆属性地番数チェック</summary>
            [MessageAttribute("筆状態が 3(長狭物) の場合、地目は 81～92 です。")] 
            筆状態が3＿長狭物＿の場合＿地目は81＿92です,

            /// <summary>筆界未定構成筆属性地番数チェック</summary>
            [MessageAttribute("筆状態が 3(長狭物)、4(除外地)および 5(他行政区)以外の場合、所有者コードが必要です。")]
            筆状態が3＿長狭物＿4＿除外地＿および5＿他行政区以外の場合＿所有者コードが必要です,

            /// <summary>筆界未定構成筆属性地番数チェック</summary>
            [MessageAttribute("筆状態が 3(長狭物)、4(除外地)および 5(他行政区)以外の場合、所有者氏名が必要です。")]
            筆状態が3＿長狭物＿4＿除外地および5＿他行政区＿以外の場合＿所有者氏名が必要です,

            /// <summary>筆界未定構成筆属性地番数チェック</summary>
            [MessageAttribute("所有者レコード数と記録されている所有者の数が一致しません。")]
            所有者レコード数と記録されている所有者の数が一致しません,

            /// <summary>持分チェック</summary>
            [MessageAttribute("持分の合計が正しくありません。")] 
            持分の合計が正しくありません,

            /// <summary>持分チェック</summary>
            [MessageAttribute("持分の分子が大きすぎます。")] 
            持分の分子が大きすぎます,

            /// <summary>仮行政界線チェック</summary>
            [MessageAttribute("行政界線の名称が記録されていません。")] 
            行政界線の名称が記録されていません,

            /// <summary>仮行政界線チェック</summary>
            [MessageAttribute("仮行政界点数と記録されている点名称の数が一致しません。")]
            折れ点数と記録されている点名称の数が一致しません,

            /// <summary>地図番号書式チェック</summary>
            [MessageAttribute("日本測地系の情報に世界測地系の区画番号で記録された地図番号が格納されています。")]
            日本測地系の情報に世界測地系の区画番号で記録された地図番号が格納されています,

            /// <summary>図郭サイズチェック</summary>
            [MessageAttribute("図郭点が図郭線上にありません。")] 
            図郭点が図郭線上にありません,

            /// <summary>筆界点＿地図番号情報チェック</summary>
            [MessageAttribute("筆界点の座標が図郭外です。")] 
            筆界点の座標が図郭外です,

            /// <summary>筆界点＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("筆界点が筆界点情報に記録されていません。")] 
            筆界点が筆界点情報に記録されていません,

            /// <summary>筆界点＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("筆図形が左回りで構成されています。")] 
            筆図形が左回りで構成されています,

            /// <summary>筆界点＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("図形の構成が正しくありません。")] 
            図形の構成が正しくありません,

            /// <summary>筆界点＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("線分種別が筆界点情報と適合しません。")] 
            線分種別が筆界点情報と適合しません,

            /// <summary>筆界点＿図根点情報チェック</summary>
            [MessageAttribute("兼用点が図根点情報に記録されていません。")] 
            兼用点が図根点情報に記録されていません,

            /// <summary>筆界点＿仮行政界情報チェック</summary>
            [MessageAttribute("筆界点情報に記録されていません。")] 
            折れ点が筆界点情報に記録されていません,

            /// <summary>地区別＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("地区別情報の街区数と街区図形数が一致しません。")]
            街区数が不一致です,

            /// <summary>筆属性情報＿地図番号情報チェック</summary>
            [MessageAttribute("地図番号が地図番号情報に記録されていません。")]
            地図番号が地図番号情報に記録されていません,

            /// <summary>筆属性情報＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("同一地番の情報が筆・長狭物図形情報に記録されていません。")]
            同一地番の情報が筆＿長狭物図形情報に記録されていません,

            /// <summary>筆属性情報＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("同一地番の情報が筆属性情報に記録されていません。")]
            同一地番の情報が筆属性情報に記録されていません,

            /// <summary>筆属性情報＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("現地確認不能・滅失・不存在の地番が筆・長狭物図形情報に記録されています。")]
            現地確認不能＿滅失＿不存在の地番が筆＿長狭物図形情報に記録されています,

            /// <summary>筆属性情報＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("筆状態が筆・長狭物図形情報と適合しません。")]
            筆状態が筆＿長狭物図形情報と適合しません,

            /// <summary>筆属性情報＿筆長狭物図形情報チェック</summary>
            [MessageAttribute("（注意）同一の街区に異なる街区番号が入力されています。")]
            注意＿同一の街区に異なる街区番号が入力されています,

            /// <summary>
            /// Reported when co-owner records expected for a lot cannot be found. The text is used
            /// unchanged, with any key item appended by RegLogInfo.
            /// </summary>
            [MessageAttribute("共有者情報が見つかりません。")]
            共有者情報が見つかりません,

            /// <summary>
            /// Reported when the declared co-owner count and the number of co-owner records
            /// disagree.
            /// </summary>
            [MessageAttribute("共有者数と共有者レコード数が異なります。")]
            共有者数と共有者レコード数が異なります,

            /// <summary>筆属性＿共有者情報チェック</summary>
            [MessageAttribute("共有者情報の地番が、筆属性情報または筆界未定構成筆属性情報に記録されていません。")]
            共有者情報の地番が＿筆属性情報または筆界未定構成筆属性情報に記録されていません,

            /// <summary>筆属性＿共有者情報チェック</summary>
            [MessageAttribute("共有者情報が存在するのに、「共有者情報の有無」が 0（無）で記録されています。")]
            共有者情報が存在するのに＿共有者情報の有無＿が0＿無＿で記録されています,

            /// <summary>筆未構成＿共有者情報チェック</summary>
            [MessageAttribute("同一仮地番の筆界未定構成筆属性情報が見つかりません。")]
            同一仮地番の筆界未定構成筆属性情報が見つかりません,

            /// <summary>筆未構成＿共有者情報チェック</summary>
            [MessageAttribute("同一仮地番の情報が筆属性情報に記録されていません。")]
            同一仮地番の情報が筆属性情報に記録されていません,

            /// <summary>筆属性＿筆未構成情報チェック</summary>
            [MessageAttribute("同一地番の情報が筆属性情報に記録されています。")]
            同一地番の情報が筆属性情報に記録されています,

            /// <summary>
            /// Reported when an input file cannot be opened. As with every member, any key item
            /// passed by the caller is appended directly after this text.
            /// </summary>
            [MessageAttribute("ファイルがオープンできません。")]
            ファイルオープン異常,

            /// <summary>
            /// Reported when reading an input file fails after it has been opened.
            /// </summary>
            [MessageAttribute("ファイルのリードエラーが発生しました。")]
            ファイルリード異常,
        }

        #endregion

        #region ：エラー区分列挙型

        /// <summary>
        /// The order is significant: エラー = 0 and 注意 = 1, and GetInspResultInfo tests m_iKubun against エラー
        /// to count errors.
        /// </summary>
        public enum ErrorKind
        {   //エラー区分
            /// <summary>
            /// Stored as 0 in LOGTABLE.m_iKubun.
            /// </summary>
            エラー,
            /// <summary>
            /// GetInspResultInfo counts any m_iKubun value other than エラー as a warning, so a new
            /// kind added after this one would also be counted as a warning.
            /// </summary>
            注意
        }

        #endregion

        #region ：チェック区分列挙型

        /// <summary>
        /// The integer value of each member is stored in LOGTABLE.m_iKensaNo and used as an index
        /// into the error and warning count lists in GetInspResultInfo. Inserting or reordering
        /// members therefore shifts those indexes for every check after the change. RegLogInfo also
        /// matches these members to CHECKFLAG switches one by one.
        /// </summary>
        public enum InspNo
        {   //チェック区分
            /// <summary>
            /// No flag in RegLogInfo covers this check, so its records are kept whatever the
            /// CHECKFLAG settings are.
            /// </summary>
            ファイル存在チェック,              //存在チェック
            ファイル形式チェック,              //ファイル形式チェック
            ファイル構成チェック,              //ファイル構成チェック
            項目書式チェック,                  //項目書式チェック
            ファイル命名規則チェック,          //ファイル命名規則チェック
            データ範囲チェック,                //データ範囲チェック
            地番書式チェック,                  //地番書式チェック
            市町村コードチェック,              //市区町村コードチェック
            バージョンチェック,                //バージョンチェック
            地図番号書式チェック,              //地図番号書式チェック
            /// <summary>
            /// No flag in RegLogInfo covers this check either, so size records are kept even when
            /// m_bMapChkFlag is false.
            /// </summary>
            図郭サイズチェック,                //図郭サイズチェック
            筆界点名重複チェック,              //筆界点名重複チェック
            筆界点同一座標チェック,            //筆界点同一座標チェック
            図根点名重複チェック,              //図根点名重複チェック
            図根点同一座標チェック,            //図根点同一座標チェック
            筆長狭物図形地番重複チェック,      //筆長狭物図形地番重複チェック
            ポリゴン構成チェック,              //ポリゴン構成チェック
            筆属性重複地番チェック,            //筆属性重複地番チェック
            筆属性地図番号チェック,            //筆属性地図番号チェック
            共有者数チェック,                  //共有者数チェック
            /// <summary>
            /// Index 20 in the count lists, as the twenty-first member counted from ファイル存在チェック at
            /// 0.
            /// </summary>
            持分チェック,                      //持分チェック
            筆未構成地番重複チェック,          //筆未構成重複地番チェック
            筆未構成地番数チェック,            //筆未構成地番数チェック
            仮行政界線チェック,                //仮行政界線チェック
            折れ点数チェック,                  //折れ点数チェック
            筆界点＿地図番号情報チェック,      //筆界点＿地図番号情報チェック
            筆界点＿図根点情報チェック,        //筆界点＿図根点情報チェック
            筆属性＿地図番号情報チェック,      //筆属性＿地図番号情報チェック
            筆属性＿共有者情報チェック,　      //筆属性＿共有者情報チェック
            筆未構成＿共有者情報チェック,　　　//筆未構成＿共有者情報チェック
            筆界点＿筆長狭物図形情報チェック,  //筆界点＿筆長狭物図形情報チェック
            筆界点＿仮行政界線情報チェック,    //筆界点＿仮行政界線情報チェック
            筆属性＿筆長狭物図形情報チェック,  //筆属性＿筆長狭物図形情報チェック
            筆属性＿筆未構成情報チェック,      //筆属性＿筆未構成情報チェック
            地区別＿地図番号情報チェック,      //地区別＿地図番号情報チェック
            /// <summary>
            /// This member is written with an ASCII underscore, unlike its neighbours, so any
            /// reference to it must use that exact spelling, as the m_bHedPolChkFlag test in
            /// RegLogInfo does.
            /// </summary>
            地区別_筆長狭物図形情報チェック,   //地区別＿筆長狭物図形情報チェック
        }
        #endregion

        /// <summary>チェックフラグ</summary>
        private static CHECKFLAG m_objCheckFlag;

        /// <summary>取得位置Index</summary>
        private static int m_iGetIndex = 0;

        /// <summary>ログ情報テーブルリスト</summary>
        private static List<LOGTABLE> m_objLogTableList = new List<LOGTABLE>();

        /// <summary>ファイル種類リスト</summary>
        private static List<string> m_objFileExtList = new List<string>();

        /// <summary>
        /// ログ情報初期化関数
        /// </summary>
        /// <param name="objProcInfo">制御情報クラス参照渡し</param>
        public static void LogInit(PROCINFO objProcInfo)
        {   //ログ出力の情報初期化
            //チェック内容設定値の取得
            m_objCheckFlag = objProcInfo.m_objCheckFlag;
            //記録エリアクリア
            m_objLogTableList.Clear();
            // This list holds each distinct extension that has received at least one record, and
            // GetLogInfoCnt reports its size. Clearing it here keeps counts from an earlier run
            // out of the next one.
            m_objFileExtList.Clear();
            //取得位置を０に設定
            m_iGetIndex = 0;
        }

        #region ：ログ出力書込み関数        *printf()

        /// <summary>
        /// ログ書込み関数
        /// </summary>
        /// <param name="eInspNo">チェック区分</param>
        /// <param name="eKind">エラー？注意？</param>
        /// <param name="strExt">拡張子</param>
        /// <param name="iLineNo">エラー発生行数</param>
        /// <param name="strItemName">エラー項目名</param>
        /// <param name="eErrMess">エラーメッセージ</param>
        /// <param name="strKeyItem">キー項目</param>
        public static void LogWrite(InspNo eInspNo,
                                    ErrorKind eKind,
                                    string strExt,
                                    int iLineNo,
                                    string strItemName,
                                    ErrMess eErrMess,
                                    string strKeyItem)
        {   //ログ情報出力設定は通常の挿入モードはＯＦＦ

            //ログ登録処理
            RegLogInfo(false, eInspNo, eKind, strExt, iLineNo,
                       strItemName, eErrMess, strKeyItem);
        }

        /// <summary>
        /// ログ挿入書込み関数
        /// </summary>
        /// <param name="eInspNo">チェック区分</param>
        /// <param name="eKind">エラー？注意？</param>
        /// <param name="strExt">拡張子</param>
        /// <param name="iLineNo">エラー発生行数</param>
        /// <param name="strItemName">エラー項目名</param>
        /// <param name="eErrMess">エラーメッセージ</param>
        /// <param name="strKeyItem">キー項目</param>
        public static void LogWriteInsert(InspNo eInspNo,
                                          ErrorKind eKind,
                                          string strExt,
                                          int iLineNo,
                                          string strItemName,
                                          ErrMess eErrMess,
                                          string strKeyItem)
        {   //ログ挿入情報出力設定は挿入モードはＯＮ

            //ログ登録処理
            RegLogInfo(true, eInspNo, eKind, strExt, iLineNo,
                       strItemName, eErrMess, strKeyItem);
        }

        #endregion

        /// <summary>
        /// ログファイル出力関数
        /// </summary>
        /// <param name="objProcInfo">制御情報クラス参照渡し</param>
        public static void LogFileOut(PROCINFO objProcInfo)
        {   //ログファイルを出力する(ログテーブルが空でも出力する)

            //出力ログフォルダ名の取得
            string dir = objProcInfo.m_strBasePath;

            //出力ログファイル名の取得
            string fname = Path.GetFileNameWithoutExtension(objProcInfo.m_strHeadFileName) +
                           ".log";

            //クリアフラグの取得
            bool bClearFlg = objProcInfo.m_bLogFileClearFlag;

            //ログファイルのフルパス名取得
            string strLogFullName = Path.Combine(dir, fname);

            //ストリームライターのインスタンス宣言
            StreamWriter objWriter = null;

            //追記書込み情報
            bool bAppend = true;    //初期追記状態にする(追記)

            //ファイル存在チェック
            if (File.Exists(strLogFullName))
            {   //存在し、クリア指定の場合は上書きモードを設定する
                // The log is overwritten only when the file already exists and the clear flag is
                // set. Otherwise bAppend stays true, and StreamWriter creates a missing file or
                // adds to an existing one.
                if (bClearFlg)
                {
                    // In overwrite mode, all earlier log content is lost when the writer opens,
                    // even if no records follow. The file is still produced when the list is
                    // empty.
                    bAppend = false;
                }
            }

            // Any failure here, including a failure to open the file or a missing dictionary key,
            // ends the write loop early. Lines already written stay in the file.
            try
            {   //ログファイルの書込みを行う

                //ストリームライターの初期インスタンス作成
                objWriter = new StreamWriter(strLogFullName, bAppend,
                                             System.Text.Encoding.GetEncoding("Shift-jis"));

                //日付情報の取得
                DateTime dt = DateTime.Now;
                // Month and day are not zero-padded, so month five appears as 5, not 05. The same
                // date string is used on every line of this call.
                string strDate = string.Format("{0}年{1}月{2}日", dt.Year, dt.Month, dt.Day);

                //チェック結果情報から必要情報を抽出する
                for (int i = 0; i < m_objLogTableList.Count; i++)
                {   //チェック結果情報の取り出し
                    // Records are written in list order, which is the order RegLogInfo built up.
                    // The file name comes from m_objExecInfoDic keyed by the record's extension,
                    // and an extension missing from that dictionary throws KeyNotFoundException
                    // into the catch below. Fields are joined with commas and are not quoted.
                    LOGTABLE objLogTable = m_objLogTableList[i];

                    //拡張子から対象ファイル名称を取得する＜市区町村コード４桁付き＞
                    string strFName = objProcInfo.m_objExecInfoDic[objLogTable.m_strExt].m_strFileName;

                    //CSVデータの生成
                    string strLine = string.Format("{0},{1},{2},{3},{4}",
                                                    strDate,                //ログ出力日
                                                    strFName,               //ファイル名
                                                    objLogTable.m_iLineNo,  //行番号
                                                    objLogTable.m_strItemName,  //項目名
                                                    objLogTable.m_strMessage);  //エラーメッセージ

                    //ファイルの書込み
                    objWriter.WriteLine(strLine);
                }
            }
            catch (Exception e)
            {
                // Errors are reported to the user with a warning box instead of being rethrown, so
                // the caller of LogFileOut cannot tell that the write failed.
                MessageBox.Show("ログファイルの書込みが出来ませんでした。\n" +
                                e.Message, "チェック処理",
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //ファイル閉じる
            if (objWriter != null)
            {   //ファイルを開いた場合
                // The writer is not inside a using block, so this explicit Close is what flushes
                // the buffered lines to disk. It runs after the catch as well, whenever the
                // constructor succeeded.
                objWriter.Close();      //ファイルを閉じる
            }
        }

        /// <summary>
        /// チェック結果情報の取得関数
        /// </summary>
        /// <param name="objProcInfo">制御情報クラス参照渡し</param>
        /// <param name="objInspResultInfo">チェック結果関数参照渡し</param>
        public static void GetInspResultInfo(PROCINFO objProcInfo,
                                             out INSP_RESULT_INFO objInspResultInfo)
        {   //指定の拡張子情報を取得する
            // A fresh result object is created on every call, so counts are never added on top of
            // an earlier call's figures.
            objInspResultInfo = new INSP_RESULT_INFO();

            //配列変数の初期化
            objInspResultInfo.Init();

            //名称の取得
            foreach (string key in objProcInfo.m_objExecInfoDic.Keys)
            {   //対象名称情報を取り出す
                // Dictionary keys are file extensions. Only the nine names tested below are copied
                // into the result, by exact, case-sensitive comparison, and any other key is
                // ignored.
                EXECINFO objExecInfo = objProcInfo.m_objExecInfoDic[key];

                //データ件数の取得
                if (key == "hed")
                {   //地区別情報
                    // Each key matches at most one of these independent tests, so the tests could
                    // be put in any order without changing the result.
                    objInspResultInfo.m_iHedCnt = objExecInfo.m_iDataCnt;
                }

                if (key == "atr")
                {   //筆属性情報
                    objInspResultInfo.m_iAtrCnt = objExecInfo.m_iDataCnt;
                }

                if (key == "pol")
                {   //筆・長狭物図形情報
                    objInspResultInfo.m_iPolCnt = objExecInfo.m_iDataCnt;
                }

                if (key == "map")
                {   //地図番号情報
                    objInspResultInfo.m_iMapCnt = objExecInfo.m_iDataCnt;
                }

                if (key == "cos")
                {   //共有者情報
                    objInspResultInfo.m_iCosCnt = objExecInfo.m_iDataCnt;
                }

                if (key == "pnt")
                {   //筆界点情報
                    objInspResultInfo.m_iPntCnt = objExecInfo.m_iDataCnt;
                }

                if (key == "tcp")
                {   //図根点情報
                    objInspResultInfo.m_iTcpCnt = objExecInfo.m_iDataCnt;
                }

                if (key == "und")
                {   //筆未構成筆属性情報
                    objInspResultInfo.m_iUndCnt = objExecInfo.m_iDataCnt;
                }

                if (key == "lin")
                {   //仮行政界線情報
                    // A count field whose extension is not in the dictionary keeps whatever value
                    // Init gave it.
                    objInspResultInfo.m_iLinCnt = objExecInfo.m_iDataCnt;
                }
            }

            //チェック結果情報取り出し
            for (int i = 0; i < m_objLogTableList.Count; i++)
            {   //チェック結果情報の取り出し
                // This counts every record in the list, whichever extension it belongs to.
                LOGTABLE objLogTable = m_objLogTableList[i];
                // j is the InspNo value stored when the record was registered. For example, a
                // 持分チェック record gives j = 20 and raises element 20 of whichever count list
                // applies.
                int j = objLogTable.m_iKensaNo;          //チェック区分を取り出す

                // m_iKubun holds (int)ErrorKind, so 0 means error and any other value falls
                // through to the warning branch.
                if (objLogTable.m_iKubun == (int)ErrorKind.エラー)
                {   //エラー区分＜エラー＞
                    objInspResultInfo.m_objErrorCntList[j]++;
                    // Only errors add to the overall total. Warnings are tallied per check but are
                    // not summed here.
                    objInspResultInfo.m_iErrCnt++;
                }
                else
                {   //エラー区分＜注意＞
                    // A warning never affects m_iErrCnt, so a run with only warnings reports an
                    // error total of 0.
                    objInspResultInfo.m_objWarningCntList[j]++;
                }
            }
        }

        /// <summary>
        /// ログ情報件数取得関数
        /// </summary>
        /// <param name="iExtCnt">拡張子種別数</param>
        /// <returns>ログ情報件数</returns>
        public static int GetLogInfoCnt(out int iExtCnt)
        {
            // This is the number of distinct extensions that have received a record since LogInit,
            // not the number of files checked.
            iExtCnt = m_objFileExtList.Count;
            // The total includes both errors and warnings, and records dropped by the CHECKFLAG
            // filters are not counted.
            return m_objLogTableList.Count;
        }

        /// <summary>
        /// ログ用結果情報取得関数
        /// </summary>
        /// <param name="objProcInfo">制御情報クラス参照渡し></param>
        /// <param name="strFileName">対象ファイル名</param>
        /// <param name="iLineNo">データ行</param>
        /// <param name="strItemName">対象向上項目名</param>
        /// <param name="strErrMess">エラーメッセージ名</param>
        /// <returns>true/false：情報あり/情報なし</returns>
        public static bool GetLogData(PROCINFO objProcInfo,
                                      out string strFileName,
                                      out int iLineNo,
                                      out string strItemName,
                                      out string strErrMess)
        {   //概要：ログテーブルの内容を１つずつ取り出し関数
            //戻り値：true/false：情報あり/情報なし
            //引数：strFileName：対象ファイル名
            //      strLineNo  ：データ行
            //      strItemName：対象向上項目名
            //      strErrMess ：エラーメッセージ名

            bool bExist = true;
            // These defaults are what the caller receives once the cursor has passed the last
            // record.
            strFileName = "";
            iLineNo = 0;
            strItemName = "";
            strErrMess = "";

            //取得位置が範囲内かチェック
            if (m_iGetIndex < m_objLogTableList.Count)
            {   //範囲内
                //情報を取得する
                LOGTABLE objLogTable = m_objLogTableList[m_iGetIndex];

                //拡張子から対象ファイル名称を取得する＜市区町村コード４桁付き＞
                strFileName = objProcInfo.m_objExecInfoDic[objLogTable.m_strExt].m_strFileName;

                //その他の情報
                iLineNo = objLogTable.m_iLineNo;
                // Item name and message are returned as stored. The message already has the key
                // item appended.
                strItemName = objLogTable.m_strItemName;
                // Each successful call moves the shared cursor forward by one, so a caller loops
                // until false. A second pass needs LogInit, which also clears the list.
                strErrMess = objLogTable.m_strMessage;

                //取得位置Index
                m_iGetIndex++;
            }
            else
            {   //取得件数が０件
                // Once the list is used up, every later call returns false with the defaults,
                // unless new records are added after the cursor position.
                bExist = false;
            }
            // A record inserted before the cursor position after reading has started is never
            // returned by later calls.
            return bExist;
        }

        #region ：ログ情報登録関数(private)

        /// <summary>
        /// ログ情報登録関数
        /// </summary>
        /// <param name="bInsertMode">ログ情報挿入モード(true：挿入ON false：挿入OFF)</param>
        /// <param name="eInspNo">チェック区分</param>
        /// <param name="eKind">エラー？注意？(0:エラー 1:注意)</param>
        /// <param name="strExt">拡張子</param>
        /// <param name="iLineNo">エラー発生行数</param>
        /// <param name="strItemName">エラー項目名</param>
        /// <param name="eErrMess">エラーメッセージ</param>
        /// <param name="strKeyItem">キー項目</param>
        private static void RegLogInfo(bool bInsertMode,
                                       InspNo eInspNo,
                                       ErrorKind eKind,
                                       string strExt,
                                       int iLineNo,
                                       string strItemName,
                                       ErrMess eErrMess,
                                       string strKeyItem)
        {   //ログ情報に登録する

            //チェックフラグから、チェック対象所外はログ情報に登録しない
            if (m_objCheckFlag.m_bKeishikiChkFlag == false)
            {   //形式チェック

                // Each filter block returns before the record is built. A dropped record therefore
                // never reaches the list and never adds its extension to m_objFileExtList.
                if (eInspNo == InspNo.ファイル形式チェック ||
                    eInspNo == InspNo.ファイル構成チェック ||
                    eInspNo == InspNo.項目書式チェック ||
                    eInspNo == InspNo.ファイル命名規則チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // When formatting checks are off, only range and lot-number format records are
            // dropped. Other checks that may use the same messages are not affected.
            if (m_objCheckFlag.m_bSyoshikiChkFlag == false)
            {   //書式チェック
                if (eInspNo == InspNo.データ範囲チェック ||
                    eInspNo == InspNo.地番書式チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // This switch covers the municipality code and version checks, which the enum groups
            // under header checks.
            if (m_objCheckFlag.m_bHedChkFlag == false)
            {   //ヘッダー図形チェック
                if (eInspNo == InspNo.市町村コードチェック ||
                    eInspNo == InspNo.バージョンチェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // Only 地図番号書式チェック is dropped here. 図郭サイズチェック, though about map sheets, has no switch.
            if (m_objCheckFlag.m_bMapChkFlag == false)
            {   //地図番号情報チェック
                if (eInspNo == InspNo.地図番号書式チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // The name-duplicate and coordinate-duplicate checks for boundary points are switched
            // on and off together.
            if (m_objCheckFlag.m_bPntChkFlag == false)
            {   //筆界点情報チェック
                if (eInspNo == InspNo.筆界点名重複チェック ||
                    eInspNo == InspNo.筆界点同一座標チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bTcpChkFlag == false)
            {   //図根点情報チェック
                if (eInspNo == InspNo.図根点名重複チェック ||
                    eInspNo == InspNo.図根点同一座標チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // Both the duplicate-lot check and the polygon-structure check on the lot and
            // strip-shape file are governed by m_bPolChkFlag.
            if (m_objCheckFlag.m_bPolChkFlag == false)
            {   //筆免・長狭物図形情報チェック
                if (eInspNo == InspNo.筆長狭物図形地番重複チェック ||
                    eInspNo == InspNo.ポリゴン構成チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bAtrChkFlag == false)
            {   //筆免情報チェック
                if (eInspNo == InspNo.筆属性重複地番チェック ||
                    eInspNo == InspNo.筆属性地図番号チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // Co-owner count and share checks are switched on and off together by m_bCosChkFlag.
            if (m_objCheckFlag.m_bCosChkFlag == false)
            {   //共有者情報チェック
                if (eInspNo == InspNo.共有者数チェック ||
                    eInspNo == InspNo.持分チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bUndChkFlag == false)
            {   //筆未構成筆属性情報チェック
                if (eInspNo == InspNo.筆未構成地番重複チェック ||
                    eInspNo == InspNo.筆未構成地番数チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bLinChkFlag == false)
            {   //仮行政界線情報チェック
                if (eInspNo == InspNo.仮行政界線チェック ||
                    eInspNo == InspNo.折れ点数チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // The cross-file checks from here down each have their own flag, apart from the two
            // grouped pairs and one triple that follow.
            if (m_objCheckFlag.m_bHedMapChkFlag == false)
            {   //地区別-地図番号情報チェック
                if (eInspNo == InspNo.地区別＿地図番号情報チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bPntMapChkFlag == false)
            {   //筆界点-地図番号情報チェック
                if (eInspNo == InspNo.筆界点＿地図番号情報チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bPntPolChkFlag == false)
            {   //筆界点-筆免・長狭物図形情報チェック
                if (eInspNo == InspNo.筆界点＿筆長狭物図形情報チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bPntTcpChkFlag == false)
            {   //筆界点_図根点情報チェック
                if (eInspNo == InspNo.筆界点＿図根点情報チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bPntLinChkFlag == false)
            {   //筆界点_仮行政界線情報チェック
                if (eInspNo == InspNo.筆界点＿仮行政界線情報チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // One flag covers two different cross-file checks on lot attributes, against map
            // numbers and against shapes.
            if (m_objCheckFlag.m_bFigZokChkFlag == false)
            {   //筆属性_筆免・長狭物図形情報チェック
                if (eInspNo == InspNo.筆属性＿地図番号情報チェック ||
                    eInspNo == InspNo.筆属性＿筆長狭物図形情報チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            // Three checks share this switch, covering attribute, undetermined-boundary and
            // co-owner files.
            if (m_objCheckFlag.m_bZokChkFlag == false)
            {   //筆属性情報_共有者情報チェック
                if (eInspNo == InspNo.筆属性＿共有者情報チェック ||
                    eInspNo == InspNo.筆未構成＿共有者情報チェック ||
                    eInspNo == InspNo.筆属性＿筆未構成情報チェック)
                {   //このチェック対象外だった場合
                    return;
                }
            }

            if (m_objCheckFlag.m_bHedPolChkFlag == false)
            {   //地区別-筆免・長狭物図形情報チェック
                if (eInspNo == InspNo.地区別_筆長狭物図形情報チェック)
                {   //このチェック対象外だった場合
                    // A record that survives every filter goes on to registration.
                    return;
                }
            }


            //エラーメッセージを取得する
            Type type = eErrMess.GetType();
            // GetName turns the enum value into its member name, which GetField uses to reach the
            // member's field and read its MessageAttribute.
            string name = Enum.GetName(type, eErrMess);
            // Inheritance is not searched (false). The array is taken as holding at least one
            // element, which every ErrMess member shown here satisfies.
            MessageAttribute[] attributes =
                (MessageAttribute[])type.GetField(name).GetCustomAttributes(typeof(MessageAttribute),
                false);

            //ログ情報リストに格納する
            LOGTABLE objLogTable = new LOGTABLE();  //インスタンス宣言
            // Init runs before the fields are set, so fields not set below keep whatever Init puts
            // in them.
            objLogTable.Init();                     //初期化

            //各テーブル情報の設定
            objLogTable.m_iKensaNo = (int)eInspNo;  //検査番号
            // The kind is stored as an int. GetInspResultInfo compares it with (int)ErrorKind.エラー.
            objLogTable.m_iKubun = (int)eKind;      //区分
            objLogTable.m_strExt = strExt;          //拡張子
            // Line number 0 marks a file-level record. The placement rules below treat 0
            // differently from real data lines.
            objLogTable.m_iLineNo = iLineNo;        //エラー行
            objLogTable.m_strItemName = strItemName; //エラー項目名

            // The key item is joined directly with no separator. For example, the text 地番が重複しています。
            // with the key "(12-3)" becomes 地番が重複しています。(12-3).
            objLogTable.m_strMessage = attributes[0].Message + strKeyItem;  //エラーメッセージ(＋キーワード)

            // In append mode, data-line records (line number not 0) are simply added at the end. A
            // file-level record is moved ahead of its extension's data-line records when it joins
            // an existing run of that extension.
            if (bInsertMode == false)
            {   //通常の追記モードの場合

                //ログ情報に登録
                if (iLineNo == 0)
                {   //一般エラー

                    //ログ情報出力リストが０件でない場合＜０件場合は何もしないで追加する＞
                    if (m_objLogTableList.Count > 0)
                    {
                        //ログ情報出力リスト最終件の拡張子を取得し、パラメータ拡張子と同じ場合
                        if (m_objLogTableList[m_objLogTableList.Count - 1].m_strExt == strExt)
                        {
                            // Set when a position inside the current run of this extension is
                            // found. If it stays false, the run reaches the start of the list.
                            bool bInserted = false;     //格納できたかフラグ

                            // Walks backward from the end through the trailing run of records with
                            // this extension, looking for the place just after the last file-level
                            // record. For example, [pnt:0, atr:0(A), atr:5, atr:9] plus a new atr
                            // file-level record B gives [pnt:0, atr:0(A), atr:0(B), atr:5, atr:9].
                            for (int i = m_objLogTableList.Count - 1; i >= 0; i--)
                            {
                                if (m_objLogTableList[i].m_strExt == strExt)
                                {   //拡張子が同じ場合
                                    // iLineNo is 0 in this branch, so this skips only existing
                                    // records whose line number is below zero.
                                    if (iLineNo > m_objLogTableList[i].m_iLineNo)
                                    {   //行番号が大きい場合、処理しない
                                        continue;
                                    }

                                    // Inserting right after the last file-level record keeps
                                    // file-level records in the order they arrived, ahead of the
                                    // data-line records.
                                    if (m_objLogTableList[i].m_iLineNo == 0)
                                    {   //行番号が０の場合、その後ろに格納する
                                        //ログ情報出力リストに格納
                                        m_objLogTableList.Insert(i + 1, objLogTable);
                                        bInserted = true;
                                        break;
                                    }
                                    else
                                    {   //行番号が０でない場合、さらに前を探す
                                        // A data-line record of the same extension is passed over,
                                        // so the new file-level record ends up in front of it.
                                        continue;
                                    }
                                }
                                else
                                {   //抽出した拡張子が異なる場合

                                    //その場所に格納する
                                    m_objLogTableList.Insert(i + 1, objLogTable);
                                    // Reaching another extension means the run has no file-level
                                    // record. The new one goes first in the run, for example
                                    // [pnt:0, atr:5] becomes [pnt:0, atr:0, atr:5].
                                    bInserted = true;
                                    break;
                                }
                            }

                            // The loop ran off the front of the list, which means every record so
                            // far has this extension and none is file-level.
                            if (!bInserted)
                            {   //格納場所が見つからなかった場合は先頭に格納する
                                // For example, [atr:5, atr:9] becomes [atr:0, atr:5, atr:9].
                                m_objLogTableList.Insert(0, objLogTable);
                            }
                        }
                        else
                        {   //最終件の拡張子が異なる場合

                            //単純追加する
                            m_objLogTableList.Add(objLogTable);
                        }
                    }
                    else
                    {   //０件の場合は単に追加する

                        //単純追加する
                        m_objLogTableList.Add(objLogTable);
                    }
                }
                else
                {   //データ行エラー
                    //通常は単に追加する
                    m_objLogTableList.Add(objLogTable);
                }
            }
            else
            {   //挿入モード
                // Insert mode scans forward. It places the record before the first record of the
                // same extension with a larger line number, or, for pol and atr, before the
                // extensions listed as coming after them.
                bool bInsFlg = false;       //挿入が出来たかフラグ
                // Holds the index of the most recent file-level record of the same extension seen
                // so far in the scan, or -1 if none has been seen.
                int iKyoyusyaIdx = -1;      //共有者Index

                //挿入位置情報を取得し挿入する
                for (int i = 0; i < m_objLogTableList.Count; i++)
                {   //ログ出力情報を取得
                    LOGTABLE objLogInfo = m_objLogTableList[i];

                    if (objLogInfo.m_strExt == strExt &&
                        objLogInfo.m_iLineNo == 0)
                    {   //拡張子が一緒で行番号が０の場合
                        // Because the scan goes forward, this ends up holding the last such index
                        // before the insertion point.
                        iKyoyusyaIdx = i;
                    }

                    // This keeps records of one extension in ascending line order. For example,
                    // inserting atr:5 into [atr:3, atr:8] stops at index 1 and gives [atr:3,
                    // atr:5, atr:8].
                    if (objLogInfo.m_strExt == strExt &&
                        objLogInfo.m_iLineNo > iLineNo)
                    {   //拡張子が一緒で行番号がinsert情報より大きい場合

                        int iIdx = i;

                        //共有者Indexが発生し、共有者indexがエラー発生iIdx - 1に格納
                        if (iKyoyusyaIdx == i - 1)
                        {   //共有者レコードエラーの場合、ひとつあとに格納
                            iIdx = iKyoyusyaIdx + 1;
                        }

                        //格納場所は先頭の場所に格納
                        m_objLogTableList.Insert(iIdx, objLogTable);
                        bInsFlg = true;
                        // Only one position is used, and the record is inserted once.
                        break;
                    }

                    //以下の書式の仕様
                    //書式 → [共有者 → 筆未構成共有者] →　筆未構成

                    if (strExt == "pol")
                    {   //入れようとしている拡張子が「書式」の場合

                        // A pol record is placed before the first atr, und, cos or lin record met
                        // before any pol record with a larger line number. This keeps pol records
                        // ahead of those extensions.
                        if (objLogInfo.m_strExt == "atr" ||
                            objLogInfo.m_strExt == "und" ||
                            objLogInfo.m_strExt == "cos" ||   //共有者挿入
                            objLogInfo.m_strExt == "lin")
                        {   //拡張子が筆属性の場合は場所を空ける

                            m_objLogTableList.Insert(i, objLogTable);
                            bInsFlg = true;
                            break;
                        }

                        // For pol, no further test in this iteration applies, so the scan moves to
                        // the next record.
                        continue;
                    }

                    if (strExt == "atr")
                    {   //入れようとしている拡張子が「属性」の場合

                        // An atr record likewise goes ahead of und, cos and lin records, but not
                        // ahead of pol records, which it passes over.
                        if (objLogInfo.m_strExt == "und" ||
                            objLogInfo.m_strExt == "cos" ||     //共有者挿入
                            objLogInfo.m_strExt == "lin")
                        {   //拡張子が仮行政界線の場合は場所を空ける

                            m_objLogTableList.Insert(i, objLogTable);
                            bInsFlg = true;
                            break;
                        }

                        // For other extensions, only the line-number test above can place the
                        // record. Without a match it reaches the append below.
                        continue;
                    }
                }

                //挿入をしなかった場合
                if (!bInsFlg)
                {   //挿入されなかった場合は登録リスト件数が少ないので、単純追加のみ
                    // Used when no later record of the same extension and no following-extension
                    // record was found. For example, inserting atr:5 into [pnt:1, atr:3] gives
                    // [pnt:1, atr:3, atr:5]. In both modes, the extension is then added once to
                    // m_objFileExtList.
                    m_objLogTableList.Add(objLogTable);
                }
            }

            //ファイル種類を記録する
            if (!m_objFileExtList.Contains(strExt))
            {   //拡張子情報が無い場合

                //記録する
                m_objFileExtList.Add(strExt);
            }
        }
        #endregion
    }
}
