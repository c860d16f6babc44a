namespace App {
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal sealed class ImageResources {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        internal ImageResources() {
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = ResourceLoader.Create(StringTable2.Get(58226), AssemblyResolver.GetAssembly(TypeResolver2.GetTypeFromHandle(ParserTypeHandle.GetTypeHandle())));
                }
                return resourceMan;
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static System.Drawing.Bitmap _360sync {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58297), resourceCulture));
            }
        }
        internal static System.Drawing.Icon _360Sync_Docs_Icon {
            get {
                return IconLoader.CastToIcon(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58314), resourceCulture));
            }
        }
        internal static System.Drawing.Icon _360Sync_Glue_Icon {
            get {
                return IconLoader.CastToIcon(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58351), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap _360Sync_Windows_Hrz {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58388), resourceCulture));
            }
        }
        internal static System.Drawing.Icon _360Sync_Windows_Icon {
            get {
                return IconLoader.CastToIcon(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58429), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap _360Sync_Windows_Vert {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58472), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap @add {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58515), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap application_lightning {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58522), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap application_xp_terminal {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58565), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap building {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58612), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap cog {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58629), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap delete {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58636), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap disk {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58649), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap folder {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58658), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap lightning {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58671), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap model {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58690), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap page_copy {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58701), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap pencil {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58720), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap table {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58733), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap tick {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58744), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap time {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58753), resourceCulture));
            }
        }
        internal static System.Drawing.Bitmap time_go {
            get {
                return BitmapCast.CastToBitmap(ResourceAccessor.GetObject(ImageResourcesResourceManagerReader.GetResourceManager(), StringTable2.Get(58762), resourceCulture));
            }
        }
    }
}
