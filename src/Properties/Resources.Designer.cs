//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx, in the form the resource
// designer generates. The images are blank placeholders (src/Resources/*.png).
//------------------------------------------------------------------------------

namespace RenneBex.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("RenneBex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Bitmap right_top_news___Copy1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("right_top_news___Copy1", Culture); }
        }

        internal static global::System.Drawing.Bitmap right_top_news
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("right_top_news", Culture); }
        }

        internal static global::System.Drawing.Bitmap leftnews
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("leftnews", Culture); }
        }

        internal static global::System.Drawing.Bitmap design_mainform_startBT
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("design_mainform_startBT", Culture); }
        }

        internal static global::System.Drawing.Bitmap design_mainform_startBT_select
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("design_mainform_startBT_select", Culture); }
        }

        internal static global::System.Drawing.Bitmap logout
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("logout", Culture); }
        }

        internal static global::System.Drawing.Bitmap minimized
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("minimized", Culture); }
        }

        internal static global::System.Drawing.Bitmap choosebutton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("choosebutton", Culture); }
        }

        internal static global::System.Drawing.Bitmap design_mainform_background2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("design_mainform_background2", Culture); }
        }
    }
}
