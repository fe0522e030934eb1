namespace PluginBasic.Properties {
    /// <summary>
    /// The images of this part, read from Resources.resx.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PluginBasic.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap kmeans {
            get {
                object obj = ResourceManager.GetObject("kmeans", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap vennButton_Image {
            get {
                object obj = ResourceManager.GetObject("vennButton_Image", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
