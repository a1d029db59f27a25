namespace BradaVex.Properties
{
    /// <summary>
    /// A strongly-typed resource class for Resources.resx: its strings and images.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("BradaVex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string BradaVex_CopyJavaFiles_Error_
        {
            get { return ResourceManager.GetString("BradaVex_CopyJavaFiles_Error_"); }
        }

        internal static string BradaVex_CopyJavaFiles_Rename_Error_title_
        {
            get { return ResourceManager.GetString("BradaVex_CopyJavaFiles_Rename_Error_title_"); }
        }

        internal static string BradaVex_CtStatusExists_CtStatus_Missing_Title_
        {
            get { return ResourceManager.GetString("BradaVex_CtStatusExists_CtStatus_Missing_Title_"); }
        }

        internal static string BradaVex_CtStatusExists_There_was_an_error_detecting_CTStatus_
        {
            get { return ResourceManager.GetString("BradaVex_CtStatusExists_There_was_an_error_detecting_CTStatus_"); }
        }

        internal static string BradaVex_DentrixVersion_Dentrix_does_not_appear_to_be_installed
        {
            get { return ResourceManager.GetString("BradaVex_DentrixVersion_Dentrix_does_not_appear_to_be_installed"); }
        }

        internal static string BradaVex_DentrixVersion_Dentrix_G5_does_not_appear_to_be_installed
        {
            get { return ResourceManager.GetString("BradaVex_DentrixVersion_Dentrix_G5_does_not_appear_to_be_installed"); }
        }

        internal static string BradaVex_Dentrix_G5_Not_Detected_
        {
            get { return ResourceManager.GetString("BradaVex_Dentrix_G5_Not_Detected_"); }
        }

        internal static string BradaVex_Dentrix_Not_Detected_
        {
            get { return ResourceManager.GetString("BradaVex_Dentrix_Not_Detected_"); }
        }

        internal static string BradaVex_ValidateCtSrvr_cfg_Access_Denied_
        {
            get { return ResourceManager.GetString("BradaVex_ValidateCtSrvr_cfg_Access_Denied_"); }
        }

        internal static string BradaVex_ValidateCtSrvr_cfg_Access_Denied_Title
        {
            get { return ResourceManager.GetString("BradaVex_ValidateCtSrvr_cfg_Access_Denied_Title"); }
        }

        internal static global::System.Drawing.Bitmap loading15
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("loading15"); }
        }

        internal static global::System.Drawing.Bitmap refresh_mini
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("refresh_mini"); }
        }
    }
}
