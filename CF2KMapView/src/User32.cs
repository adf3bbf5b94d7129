using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace FormatChecker
{
    /// <summary>
    /// 矩形構造体
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        /// <summary> 左 </summary>
        public int Left;
        /// <summary> 上 </summary>
        public int Top;
        /// <summary> 右 </summary>
        public int Right;
        /// <summary> 下 </summary>
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        /// <summary>
        /// Rectangle.Right and Bottom are exclusive edges, matching Win32 RECT. For example,
        /// (10,20,30,40) becomes RECT 10,20,40,60.
        /// </summary>
        public RECT(System.Drawing.Rectangle rect)
        {
            this.Left = rect.Left;
            this.Top = rect.Top;
            this.Right = rect.Right;
            this.Bottom = rect.Bottom;
        }

        /// <summary>
        /// Width and height are right minus left and bottom minus top. For an inverted RECT these
        /// come out negative and are not normalised.
        /// </summary>
        public Rectangle ToRectangle()
        {
            int width = Right - Left;
            int height = Bottom - Top;
            return new Rectangle(Left, Top, width, height);
        }
    };

    // .Net Famewrkからは呼び出せない「User32.dll」の関数、メッセージを定義
    static class User32
    {
        /// <summary>
        /// Windowsメッセージ定義（User32.dll）
        /// </summary>
        public const UInt32 WM_NULL = 0x0000;     // 何も行わないメッセージ(nop)
        public const UInt32 WM_CREATE = 0x0001;     // ウィンドウ生成時
        public const UInt32 WM_DESTROY = 0x0002;     // ウィンドウ破棄時
        public const UInt32 WM_MOVE = 0x0003;     // ウィンドウの表示位置が移動された後
        public const UInt32 WM_SIZE = 0x0005;     // ウィンドウのサイズ変更後
        public const UInt32 WM_ACTIVATE = 0x0006;     // ウィンドウがアクティブ、もしくは非アクティブ
        public const UInt32 WM_SETFOCUS = 0x0007;     // キーボードフォーカスを得た時
        public const UInt32 WM_KILLFOCUS = 0x0008;     // キーボードフォーカスを失った時
        public const UInt32 WM_ENABLE = 0x000A;     // ウィンドウの活性状態が変更された際
        public const UInt32 WM_SETREDRAW = 0x000B;     // ウィンドウの再描画を許可または不許可にする
        public const UInt32 WM_SETTEXT = 0x000C;     // ウィンドウにテキストを設定するとき
        public const UInt32 WM_GETTEXT = 0x000D;     // ウィンドウのテキストを取得するとき
        public const UInt32 WM_GETTEXTLENGTH = 0x000E;     // ウィンドウのテキストの長さを取得する
        public const UInt32 WM_PAINT = 0x000F;     // 表示内容を変更するとき
        public const UInt32 WM_CLOSE = 0x0010;     // ウィンドウが閉じられる時・終了時
        public const UInt32 WM_QUIT = 0x0012;     // プログラム終了時
        public const UInt32 WM_ERASEBKGND = 0x0014;     // ウィンドウの背景を消去しなければならない時
        public const UInt32 WM_SYSCOLORCHANGE = 0x0015;     // システムの色設定が変更された時
        public const UInt32 WM_SHOWWINDOW = 0x0018;     // ウィンドウが隠されたり、表示される時
        public const UInt32 WM_WININICHANGE = 0x001A;     // Windowsの各設定が変更された時
        /// <summary>
        /// WM_MOUSEFIRST and WM_KEYFIRST/WM_KEYLAST mark the ends of message ranges, so they can be
        /// passed as the filter bounds for PeekMessage.
        /// </summary>
        public const UInt32 WM_MOUSEFIRST = 0x0200;     // WM_MOUSEMOVE と同じ ※マウス関連メッセージの先頭メッセージ
        public const UInt32 WM_MOUSEMOVE = 0x0200;     // マウスが動いた時
        public const UInt32 WM_LBUTTONDOWN = 0x0201;     // 左ボタンが押された時
        public const UInt32 WM_LBUTTONUP = 0x0202;     // 左ボタンが離された時
        public const UInt32 WM_LBUTTONDBLCLK = 0x0203;     // 左ボタンがダブルクリックされた時
        public const UInt32 WM_RBUTTONDOWN = 0x0204;     // 右ボタンが押された時
        public const UInt32 WM_RBUTTONUP = 0x0205;     // 右ボタンが離された時
        public const UInt32 WM_RBUTTONDBLCLK = 0x0206;     // 右ボタンがダブルクリックされた時
        public const UInt32 WM_MBUTTONDOWN = 0x0207;     // 中ボタンが押された時
        public const UInt32 WM_MBUTTONUP = 0x0208;     // 中ボタンが離された時
        public const UInt32 WM_MBUTTONDBLCLK = 0x0209;     // 中ボタンがダブルクリックされた時
        public const UInt32 WM_MOUSEWHEEL = 0x020A;     // マウスホイールが動いた時
        public const UInt32 WM_NCCREATE = 0x0081;     // WM_CREATE 直前のメッセージ
        public const UInt32 WM_NCDESTROY = 0x0082;     // ウィンドウ破棄後
        public const UInt32 WM_NCCALCSIZE = 0x0083;     // ウィンドウのサイズ変更
        public const UInt32 WM_NCHITTEST = 0x0084;     // カーソル位置のヒットテスト
        public const UInt32 WM_NCPAINT = 0x0085;     // ウィンドウの表示が必要な時
        public const UInt32 WM_NCACTIVATE = 0x0086;     // ウィンドウの活性・非活性の状態が変わる時
        public const UInt32 WM_KEYFIRST = 0x0100;     // WM_KEYDOWN と同じ ※キー入力関連メッセージの先頭メッセージ
        public const UInt32 WM_KEYDOWN = 0x0100;     // キーが押された時
        public const UInt32 WM_KEYUP = 0x0101;     // キーが離された時
        public const UInt32 WM_CHAR = 0x0102;     // キーメッセージの翻訳によって文字コードが生成された時
        public const UInt32 WM_DEADCHAR = 0x0103;     // WM_CHAR と基本的に用途は同じだが、デッドキーに対する文字が生成された場合に必ず発生
        public const UInt32 WM_SYSKEYDOWN = 0x0104;     // システムキー(Alt や ローマ字変換のための Hankaku/Zenkaku)が押下された時
        public const UInt32 WM_SYSKEYUP = 0x0105;     // システムキーが離上された時
        public const UInt32 WM_SYSCHAR = 0x0106;     // WM_SYSKEYDOWN メッセージによってキーメッセージの翻訳がなされ WM_CHAR が生成された時
        public const UInt32 WM_SYSDEADCHAR = 0x0107;     // WM_SYSKEYDOWN メッセージによってキーメッセージの翻訳がなされ WM_DEADCHAR が生成された時
        public const UInt32 WM_UNICHAR = 0x0109;     // Unicode 文字が受信された場合
        public const UInt32 WM_KEYLAST = 0x0109;     // WM_UNICHAR と同じ ※キー入力関連メッセージの末尾メッセージ
        public const UInt32 UNICODE_NOCHAR = 0xFFFF;     // Unicode 文字の受信を調べる場合に使用する定数

        /// <summary>
        /// DrawText関数の描画オプション（User32.dll）
        /// </summary>
        public const UInt32 DT_TOP = 0x00000000;  //矩形の上隅を基準にしてテキストの配置を行う。
        /// <summary>
        /// DT_TOP and DT_LEFT are zero, so they are the default alignment and cannot be tested for
        /// with a bitwise AND.
        /// </summary>
        public const UInt32 DT_LEFT = 0x00000000;  //矩形の左隅を基準にしてテキストの配置を行う。
        public const UInt32 DT_CENTER = 0x00000001;  //矩形の中央を基準にしてテキストの水平方向の配置を行う。
        public const UInt32 DT_RIGHT = 0x00000002;  //矩形の右隅を基準にしてテキストの配置を行う。
        public const UInt32 DT_VCENTER = 0x00000004;  //矩形の中央を基準にしてテキストの垂直方向の配置を行う(DT_SINGLELINEを指定しなければならない)。
        public const UInt32 DT_BOTTOM = 0x00000008;  //矩形の下隅を基準にしてテキストの配置を行う(DT_SINGLELINEを指定しなければならない)。
        public const UInt32 DT_WORDBREAK = 0x00000010;  //単語の途中で改行する複数行テキストを作成する。
        public const UInt32 DT_SINGLELINE = 0x00000020;  //1行テキストのみを作成する。
        public const UInt32 DT_EXPANDTABS = 0x00000040;  // 文字列に含まれるタブ(Tab)文字を8文字幅のスペースに置き換えて展開する。
        public const UInt32 DT_TABSTOP = 0x00000080;  //タブ文字の表示幅の変更。
        public const UInt32 DT_NOCLIP = 0x00000100;  //クリッピング（切り取り）を行わずに描画する。描画速度を高速化する事ができる。
        public const UInt32 DT_EXTERNALLEADING = 0x00000200;  //テキストの行間隔を計算する時に、外部行間を組み込む。
        public const UInt32 DT_CALCRECT = 0x00000400;  //文字列を描画するのに必要な矩形を計算する。
        public const UInt32 DT_NOPREFIX = 0x00000800;  //アクセラレータ接頭辞(アンパサンド(&))の解除。
        public const UInt32 DT_INTERNAL = 0x00001000;  //システムフォント情報のデフォルト値を使用する。

        // GetWindowLong 関数(winuser.h)
        private const Int32 GWL_HINSTANCE = -6;

        /// <summary>
        /// メッセージキューの状態（User32.dll）
        /// </summary>
        public const UInt32 QS_KEY = 0x0001;   //   キーボードメッセージはキューにある。
        public const UInt32 QS_MOUSEMOVE = 0x0002;   //   キューに入っている WM_MOUSEMOVE メッセージ。
        public const UInt32 QS_MOUSEBUTTON = 0x0004;   //   キューのマウスボタンメッセージ。
        public const UInt32 QS_POSTMESSAGE = 0x0008;   //   キューに置かれたメッセージ（どのような種類でも）がある。
        public const UInt32 QS_TIMER = 0x0010;   //   WM_TIMER メッセージはキューにある。
        public const UInt32 QS_PAINT = 0x0020;   //   無効領域へクライアント領域をペイントする WM_PAINT メッセージはキューにある。
        public const UInt32 QS_SENDMESSAGE = 0x0040;   //   キューに置かれた他のスレッドからのメッセージがある。
        public const UInt32 QS_HOTKEY = 0x0080;   //   キューに置かれた WM_HOTKEY メッセージがある。
        public const UInt32 QS_ALLPOSTMESSAGE = 0x0100;   //   WM_TIMER メッセージ、WM_PAINT メッセージ、WM_HOTKEY メッセージの 1 つを表すビット、または QS_POSTMESSAGE フラグで表されている種類のメッセージはキューにある。
        public const UInt32 QS_RAWINPUT = 0x0400;    //   キーボードかマウスからの生の入力はキューにある。Windows XP/Vista で利用できます。 WINVER >= 0x0501
        public const UInt32 QS_TOUCH = 0x0800;   //   新しいタッチ入力はキューにある。WINVER >= 0x0601
        public const UInt32 QS_POINTER = 0x1000;   //   新しいポインタ入力はキューにある。WINVER >= 0x0601
        /// <summary>
        /// These are composite masks. QS_INPUT combines the mouse, key, raw input, touch and
        /// pointer bits, which is 0x1C07.
        /// </summary>
        public const UInt32 QS_MOUSE = (QS_MOUSEMOVE | QS_MOUSEBUTTON);
        public const UInt32 QS_INPUT = (QS_MOUSE | QS_KEY | QS_RAWINPUT | QS_TOUCH | QS_POINTER);

        /// <summary>
        /// メッセージキュー応答動作
        /// </summary>
        public const UInt32 PM_NOREMOVE = 0x0000;
        public const UInt32 PM_REMOVE = 0x0001;
        public const UInt32 PM_NOYIELD = 0x0002;
        /// <summary>
        /// The PM_QS_* flags shift a QS_* mask into the high 16 bits of PeekMessage's wRemoveMsg.
        /// For example, QS_PAINT 0x20 becomes 0x200000.
        /// </summary>
        public const UInt32 PM_QS_INPUT = (QS_INPUT << 16);
        public const UInt32 PM_QS_POSTMESSAGE = ((QS_POSTMESSAGE | QS_HOTKEY | QS_TIMER) << 16);
        public const UInt32 PM_QS_PAINT = (QS_PAINT << 16);
        public const UInt32 PM_QS_SENDMESSAGE = (QS_SENDMESSAGE << 16);

        /// <summary>
        /// 仮想コード（User32.dll）
        /// </summary>
        public const UInt32 VK_CLEAR = 0x0C;   /*  CLEAR key  */
        public const UInt32 VK_RETURN = 0x0D;   /*  RETURN key  */
        public const UInt32 VK_SHIFT = 0x10;   /*  SHIFT key  */
        public const UInt32 VK_CONTROL = 0x11;   /*  CTRL key  */
        public const UInt32 VK_MENU = 0x12;   /*  ALT key  */
        public const UInt32 VK_PAUSE = 0x13;   /*  PAUSE key  */
        public const UInt32 VK_CAPITAL = 0x14;   /*  CAPS LOCK key  */
        public const UInt32 VK_KANA = 0x15;   /*  Input Method Editor (IME) Kana mode  */
        /// <summary>
        /// VK_KANA, VK_HANGEUL and VK_HANGUL share the code 0x15, and VK_HANJA and VK_KANJI share
        /// 0x19, so a switch on these values can use only one name per code.
        /// </summary>
        public const UInt32 VK_HANGEUL = 0x15;   /*  IME Hanguel mode (maintained for compatibility; use VK_HANGUL)  */
        public const UInt32 VK_HANGUL = 0x15;   /*  IME Hangul mode  */
        public const UInt32 VK_JUNJA = 0x17;   /*  IME Junja mode  */
        public const UInt32 VK_FINAL = 0x18;   /*  IME final mode  */
        public const UInt32 VK_HANJA = 0x19;   /*  IME Hanja mode  */
        public const UInt32 VK_KANJI = 0x19;   /*  IME Kanji mode  */
        public const UInt32 VK_ESCAPE = 0x1B;   /*  ESC key  */
        public const UInt32 VK_CONVERT = 0x1C;   /*  IME convert  */
        public const UInt32 VK_NONCONVERT = 0x1D;   /*  IME nonconvert  */
        public const UInt32 VK_ACCEPT = 0x1E;   /*  IME accept  */
        public const UInt32 VK_MODECHANGE = 0x1F;   /*  IME mode change request  */
        public const UInt32 VK_SPACE = 0x20;   /*  SPACEBAR  */
        public const UInt32 VK_PRIOR = 0x21;   /*  PAGE UP key  */
        public const UInt32 VK_NEXT = 0x22;   /*  PAGE DOWN key  */
        public const UInt32 VK_END = 0x23;   /*  END key  */
        public const UInt32 VK_HOME = 0x24;   /*  HOME key  */
        public const UInt32 VK_LEFT = 0x25;   /*  LEFT ARROW key  */
        public const UInt32 VK_UP = 0x26;   /*  UP ARROW key  */
        public const UInt32 VK_RIGHT = 0x27;   /*  RIGHT ARROW key  */
        public const UInt32 VK_DOWN = 0x28;   /*  DOWN ARROW key  */
        public const UInt32 VK_SELECT = 0x29;   /*  SELECT key  */
        public const UInt32 VK_PRINT = 0x2A;   /*  PRINT key  */
        public const UInt32 VK_EXECUTE = 0x2B;   /*  EXECUTE key  */
        public const UInt32 VK_SNAPSHOT = 0x2C;   /*  PRINT SCREEN key  */
        public const UInt32 VK_INSERT = 0x2D;   /*  INS key  */
        public const UInt32 VK_DELETE = 0x2E;  /*  DEL key  */
        public const UInt32 VK_HELP = 0x2F;   /*  HELP key  */

        /// <summary>
        /// MK定数（WParamとして渡される値）
        /// ・コントロールキーやシフトキーの押下状態
        /// </summary>
        public const UInt32 MK_LBUTTON = 0x0001;    // マウス左ボタンが押下
        public const UInt32 MK_RBUTTON = 0x0002;    // マウス右ボタンが押下
        public const UInt32 MK_SHIFT = 0x0004;    // SHIFTキーが押下
        public const UInt32 MK_CONTROL = 0x0008;    // CONTROLキーが押下
        public const UInt32 MK_MBUTTON = 0x0010;    // マウス中ボタンが押下
        public const UInt32 MK_XBUTTON1 = 0x0020;    // マウスＸ１ボタンが押下 ※WINVER >= 0x0500
        public const UInt32 MK_XBUTTON2 = 0x0040;    // マウスＸ２ボタンが押下 ※WINVER >= 0x0500

        /// <summary>
        /// メッセージ処理用
        /// GetDCを行ないディスプレイのコンテキスト値戻すことを行う、関数の追加
        /// ＤＬＬの関数名が、そのままＣ＃の関数名
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        [DllImport("User32.DLL")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        /// <summary>
        /// Every DC obtained from GetDC must be returned with ReleaseDC using the same hWnd.
        /// </summary>
        [DllImport("User32.DLL")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("User32.DLL")]
        public static extern int FillRect(IntPtr hDC, ref RECT lprc, IntPtr hBrush);

        [DllImport("User32.DLL")]
        public static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// CharSet.Unicode marshals the string as UTF-16. Passing nCount as -1 makes the call treat
        /// the string as null-terminated.
        /// </summary>
        [DllImport("User32.DLL", CharSet = CharSet.Unicode)]
        public static extern int DrawText(IntPtr hDC, string lpString, int nCount, ref RECT lpRect, UInt32 uFormat);

        [DllImport("User32.DLL")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("User32.DLL")]
        public static extern IntPtr GetWindow(IntPtr hWnd, UInt32 uCmd);

        /// <summary>
        /// GetWindowLongPtr is exported by User32 only on 64-bit Windows. In a 32-bit process the
        /// call fails to resolve, and GetWindowLong must be used there instead.
        /// </summary>
        [DllImport("User32.DLL")]
        public static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);

        /// <summary>
        /// メッセージ送信／同期
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("User32.DLL")]
        public static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// メッセージ送信／非同期
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("User32.DLL")]
        public static extern IntPtr PostMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// This overload passes wParam and lParam as 32-bit values. On a 64-bit process they are
        /// widened to fit the pointer-sized parameters.
        /// </summary>
        [DllImport("User32.DLL")]
        public static extern IntPtr PostMessage(IntPtr hWnd, UInt32 Msg, UInt32 wParam, UInt32 lParam);

        /// <summary>
        /// メッセージキューのメッセージ情報参照あるいは取得
        /// ・戻り値はメッセージを取得した場合は true、メッセージが存在しない場合は false
        /// （メッセージキューにメッセージがない時はwaitしない）
        /// </summary>
        /// <param name="lpMsg">第１引数 ： メッセージ（MSG構造体）</param>
        /// <param name="hWnd">第２引数 ： 取得するメッセージのウィンドウハンドル</param>
        /// <param name="wMsgFilterMin">第３引数 ： 取得するメッセージの最小の値</param>
        /// <param name="wMsgFilterMax">第４引数 ： 取得するメッセージの最大の値</param>
        /// <param name="wRemoveMsg">第５引数 ： メッセージのオプション</param>
        /// <returns></returns>
        [DllImport("User32.DLL")]
        public static extern bool PeekMessage(out MSG lpMsg, IntPtr hWnd, UInt32 wMsgFilterMin, UInt32 wMsgFilterMax, UInt32 wRemoveMsg);

        /// <summary>
        /// メッセージディスパッチ（User32.dll）
        /// ・戻り値は返却メッセージ（WndProcの返却値）
        /// ・引数の詳細は[WMメッセージ定義]を参照
        /// </summary>
        /// <param name="lpmsg"></param>
        /// <returns></returns>
        [DllImport("User32.DLL")]
        public static extern IntPtr DispatchMessage(ref MSG lpmsg);

        /// <summary>
        /// キーメッセージの翻訳（User32.dll）
        /// ・戻り値はキーメッセージが翻訳され WM_CHAR や WM_DEADCHAR がキューに置かれた場合は true 。
        /// WM_KEYDOWN や WM_SYSKEYDOWN など翻訳できない場合、あるいはキーメッセージ が WM_CHAR や WM_DEADCHAR
        /// によってキューに置かれた場合は false 。
        /// ・引数はメッセージ（MSG構造体）
        /// </summary>
        /// <param name="lpMsg"></param>
        /// <returns></returns>
        [DllImport("User32.DLL")]
        public static extern bool TranslateMessage(ref MSG lpMsg);

        [DllImport("User32.DLL")]
        public static extern IntPtr GetCursor();

        [DllImport("User32.DLL")]
        public static extern IntPtr SetCursor(IntPtr hCursor);

        [DllImport("User32.DLL")]
        public static extern bool DestroyCursor(IntPtr hCursor);

        [DllImport("User32.DLL")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("User32.DLL")]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("User32.DLL")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("User32.DLL")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("User32.DLL")]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("User32.DLL")]
        public static extern Int32 GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("User32.DLL")]
        public static extern int GetSystemMetrics(int nIndex);

        /// <summary>
        /// メッセージ処理用（Kernel32.dll）
        /// 現在のインスタンスのハンドルを取得
        /// ・引数： インスタンスハンドル、、、Nullを指定した場合の戻り値は、現在のインスタンスのハンドル
        /// </summary>
        /// <param name="lpModuleName"></param>
        /// <returns></returns>
        [DllImport("Kernel32.DLL")]
        public static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// 下位・上位16ビットから32ビット値を作成
        /// </summary>
        /// <param name="low"></param>
        /// <param name="high"></param>
        /// <returns></returns>
        public static UInt32 MAKELONG(int low, int high)
        {
            // Each half is truncated to its low 16 bits before it is combined. For example,
            // MAKELONG(0x12345, 2) gives 0x00022345.
            return (UInt32)((((UInt16)(high)) << 16) | ((UInt16)(low)));
        }
    }
}
