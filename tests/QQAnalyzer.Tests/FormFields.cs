using System.Reflection;
using System.Windows.Forms;

namespace QQAnalyzer.Tests
{
    /// <summary>
    /// Reaches a form's controls as a user would: by the fields that hold them.
    /// </summary>
    internal static class FormFields
    {
        public static T Get<T>(Form form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }
    }
}
