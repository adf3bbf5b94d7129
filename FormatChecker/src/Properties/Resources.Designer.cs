namespace FormatChecker.Properties {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FormatChecker.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   PostgreSQL DB への接続に失敗しました。\r\nアプリケーションの終了後にファイル「{0}」をご確認ください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DB接続失敗 {
            get {
                return ResourceManager.GetString("DB接続失敗", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PostgreSQL DB への接続に失敗しました。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DB接続失敗_簡易 {
            get {
                return ResourceManager.GetString("DB接続失敗_簡易", resourceCulture);
            }
        }
        
        /// <summary>
        ///   JGD2000/GK系からWGS84/UTM系への変換に失敗しました。変換前の座標 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string G2Uエラー {
            get {
                return ResourceManager.GetString("G2Uエラー", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データが存在しません。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string データが存在しません {
            get {
                return ResourceManager.GetString("データが存在しません", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証に失敗しました。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ファイルアップロード失敗_認証 {
            get {
                return ResourceManager.GetString("ファイルアップロード失敗_認証", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルアップロードを実行できない日時です。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ファイルアップロード失敗_日時 {
            get {
                return ResourceManager.GetString("ファイルアップロード失敗_日時", resourceCulture);
            }
        }
        
        /// <summary>
        ///   チェック証明書に不備があります。システム管理者に問い合わせてください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ファイルアップロード失敗_証明書 {
            get {
                return ResourceManager.GetString("ファイルアップロード失敗_証明書", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アップロード成功 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ファイルアップロード成功 {
            get {
                return ResourceManager.GetString("ファイルアップロード成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイル「{0}」は、添付ファイルにより、すでにチェックツール以外で更新されています。チェック対象ファイルは、チェックツール以外で変更を行わず使用してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 更新日時不正 {
            get {
                return ResourceManager.GetString("更新日時不正", resourceCulture);
            }
        }
        
        /// <summary>
        ///   解析が失敗しました。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 空間対象データファイル解析エラー {
            get {
                return ResourceManager.GetString("空間対象データファイル解析エラー", resourceCulture);
            }
        }
        
        /// <summary>
        ///   経度・緯度 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 経度緯度 {
            get {
                return ResourceManager.GetString("経度緯度", resourceCulture);
            }
        }
        
        /// <summary>
        ///   座標が境界点に存在しません。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 座標が境界点に存在しないエラー {
            get {
                return ResourceManager.GetString("座標が境界点に存在しないエラー", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} の方法が無効です。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 指定方法不正 {
            get {
                return ResourceManager.GetString("指定方法不正", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定方法 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 指定方法簡易 {
            get {
                return ResourceManager.GetString("指定方法簡易", resourceCulture);
            }
        }
        
        /// <summary>
        ///   対象の空間対象データが見つかりませんでした。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 対象の空間対象データが見つからない {
            get {
                return ResourceManager.GetString("対象の空間対象データが見つからない", resourceCulture);
            }
        }
        
        /// <summary>
        ///   対象の平面直角座標系が見つかりませんでした。日本測地系（平面直角座標系）第I系のいずれかから第XIX系のポリゴンファイル名が含まれているか確認してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 対象の平面直角座標系が見つからない {
            get {
                return ResourceManager.GetString("対象の平面直角座標系が見つからない", resourceCulture);
            }
        }
        
        /// <summary>
        ///   地理座標 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 地理座標 {
            get {
                return ResourceManager.GetString("地理座標", resourceCulture);
            }
        }
        
        /// <summary>
        ///   チェック中にエラーが発生しました { に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 中断 {
            get {
                return ResourceManager.GetString("中断", resourceCulture);
            }
        }
        
        /// <summary>
        ///   チェック証明書がありません。以下の確認を参考にしてください。\r\n\r\n・USBがPCに接続されていない、又はチェック証明書がバックアップとして内蔵されている場合は再度チェック証明書をUSBから取得のうえ、チェックツールを再起動してください。 　\r\n\r\n・USBがPCから認識できるのにエラーが発生する場合、USBを再接続するか、別のUSBをお使いください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 証明書なし {
            get {
                return ResourceManager.GetString("証明書なし", resourceCulture);
            }
        }
    }
}
