namespace SubtitleAPI.NET.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использумый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SubtitleAPI.NET.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на File is too big (&gt;{0} MiB).
        /// </summary>
        internal static string ErrorEnc_FileTooBig {
            get {
                return ResourceManager.GetString("ErrorEnc_FileTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Could not load subtitle file &quot;{0}&quot;.
        /// </summary>
        internal static string ErrorSub_CouldNotLoadSubs {
            get {
                return ResourceManager.GetString("ErrorSub_CouldNotLoadSubs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Could not save subtitle file &quot;{0}&quot;.
        /// </summary>
        internal static string ErrorSub_CouldNotSaveSubs {
            get {
                return ResourceManager.GetString("ErrorSub_CouldNotSaveSubs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Subtitle FPS should be set to convert time based formats to the frame based &quot;{0}&quot;..
        /// </summary>
        internal static string ErrorSub_FrameBased {
            get {
                return ResourceManager.GetString("ErrorSub_FrameBased", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Subtitle FPS value must be between {0} and {1}.
        /// </summary>
        internal static string ErrorSub_IncorrectFPSValue {
            get {
                return ResourceManager.GetString("ErrorSub_IncorrectFPSValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid subtitle FPS value &quot;{0}&quot;.
        /// </summary>
        internal static string ErrorSub_InvalidFPSValue {
            get {
                return ResourceManager.GetString("ErrorSub_InvalidFPSValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Saved file &quot;{0}&quot; has no subtitles.
        /// </summary>
        internal static string ErrorSub_NoSubs {
            get {
                return ResourceManager.GetString("ErrorSub_NoSubs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown subtitle format &quot;{0}&quot;.
        /// </summary>
        internal static string ErrorSub_UnknownFormat {
            get {
                return ResourceManager.GetString("ErrorSub_UnknownFormat", resourceCulture);
            }
        }
        
        internal static string Info_InvalidSubsName {
            get {
                return ResourceManager.GetString("Info_InvalidSubsName", resourceCulture);
            }
        }
        
        internal static string Info_StateNo {
            get {
                return ResourceManager.GetString("Info_StateNo", resourceCulture);
            }
        }
        
        internal static string Info_StateYes {
            get {
                return ResourceManager.GetString("Info_StateYes", resourceCulture);
            }
        }
        
        internal static string Info_SubInfoFormat {
            get {
                return ResourceManager.GetString("Info_SubInfoFormat", resourceCulture);
            }
        }
        
        internal static string Info_SubInfoHeader {
            get {
                return ResourceManager.GetString("Info_SubInfoHeader", resourceCulture);
            }
        }
    }
}
