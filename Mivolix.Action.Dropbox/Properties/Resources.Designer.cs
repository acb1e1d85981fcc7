namespace Mivolix.Action.Dropbox.Properties {
    using System;
    
    
    /// <summary>
    ///   用於查詢當地語系化字串等的指類別，等等。
    /// </summary>
    // 此類別是基於 StronglyTypedResourceBuilder 類別
    // 透過 ResGen 之類的工具自動產生，
    // 若要加入或移除成員，請編輯您的 .ResX 檔，
    // 然後重新執行 ResGen (利用 /str 選項)，
    // 或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   傳回這個類別所使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mivolix.Action.Dropbox.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   對所有資源查詢覆寫目前執行緒的 CurrentUICulture 屬性，
        ///   對象是使用這個強類型資源類別的資源查詢。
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
        ///   查詢類似 檔名重複，是否要加以覆蓋? 的當地語系化字串。
        /// </summary>
        internal static string Message_Error_Overwrite {
            get {
                return ResourceManager.GetString("Message_Error_Overwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 上傳檔案失敗! 的當地語系化字串。
        /// </summary>
        internal static string Message_Error_UploadFail {
            get {
                return ResourceManager.GetString("Message_Error_UploadFail", resourceCulture);
            }
        }
    }
}
