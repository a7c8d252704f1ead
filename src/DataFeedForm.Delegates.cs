/*
 * Declares a private delegate type for methods taking a control, a property name and a value.
 */
using System.Windows.Forms;
using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;



namespace RenneBex
{
    public partial class DataFeedForm : Form
    {
        /// <summary>
        /// Any void method with these three parameter types can be bound to this delegate.
        /// </summary>
        private delegate void SetControlPropertyThreadSafeDelegate(Control control, string propertyName, object propertyValue); 
    }
}
