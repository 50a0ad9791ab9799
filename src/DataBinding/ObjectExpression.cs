/*
 * The parsed DataContext argument, whose kind defaults to ViewModel and whose Source defaults to
 * an empty string.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    public class ObjectExpression
    {
        public ObjectExpressionKind ExpressionKind { get; set; }
        public string Source { get; set; }

        public ObjectExpression()
        {
            ExpressionKind = ObjectExpressionKind.ViewModel;
            Source = "";
        }
    }
}
