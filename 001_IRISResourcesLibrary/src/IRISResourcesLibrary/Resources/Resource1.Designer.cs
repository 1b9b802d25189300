namespace IRISResourcesLibrary.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством "StronglyTypedResourceBuilder"
    // класса с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IRISResourcesLibrary.Resources.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Byte[].
        /// </summary>
        public static byte[] default_cfg_iris120 {
            get {
                object obj = ResourceManager.GetObject("default_cfg_iris120", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Byte[].
        /// </summary>
        public static byte[] default_cfg_irisdin {
            get {
                object obj = ResourceManager.GetObject("default_cfg_irisdin", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Byte[].
        /// </summary>
        public static byte[] default_cfg_isopt {
            get {
                object obj = ResourceManager.GetObject("default_cfg_isopt", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Byte[].
        /// </summary>
        public static byte[] Iris120 {
            get {
                object obj = ResourceManager.GetObject("Iris120", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки.
        /// </summary>
        public static string Iris120Changelog {
            get {
                return ResourceManager.GetString("Iris120Changelog", resourceCulture);
            }
        }

        public static string Iris96Changelog
        {
            get
            {
                return ResourceManager.GetString("Iris96Changelog", resourceCulture);
            }
        }

        /// <summary>
        ///   Поиск ресурса типа System.Byte[].
        /// </summary>
        public static byte[] IrisDin {
            get {
                object obj = ResourceManager.GetObject("IrisDin", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Byte[].
        /// </summary>
        public static byte[] IrisDin_2ETH {
            get {
                object obj = ResourceManager.GetObject("IrisDin_2ETH", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки.
        /// </summary>
        public static string IrisDinChangelog {
            get {
                return ResourceManager.GetString("IrisDinChangelog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Byte[].
        /// </summary>
        public static byte[] IrisO {
            get {
                object obj = ResourceManager.GetObject("IrisO", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки.
        /// </summary>
        public static string IrisO2Changelog {
            get {
                return ResourceManager.GetString("IrisO2Changelog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки.
        /// </summary>
        public static string IrisOChangelog {
            get {
                return ResourceManager.GetString("IrisOChangelog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Byte[].
        /// </summary>
        public static byte[] IrisSopt {
            get {
                object obj = ResourceManager.GetObject("IrisSopt", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки.
        /// </summary>
        public static string IrisSoptChangelog {
            get {
                return ResourceManager.GetString("IrisSoptChangelog", resourceCulture);
            }
        }
    }
}
