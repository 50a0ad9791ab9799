/*
 * Holds the parsed parts of a binding string. DataContext starts as a new ObjectExpression, so it
 * is non-null until reassigned.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    public class BindingExpression
    {
        public string Target { get; set; }
        public string Source { get; set; }
        public ObjectExpression DataContext { get; set; }
        public BindingMode Mode { get; set; }

        public BindingExpression()
        {
            DataContext = new ObjectExpression();
        }
    }
}
