/*
 * Tests the binding pipeline: BindingParser turns a "{Binding ...}" string into an expression, and
 * BindingFactory wires that expression between a data context and a target object. In the nested
 * Model and View classes, the Name, Count and Text setters go through Notifier.SetProperty, while
 * Child, Save and Context are plain auto-properties. Each binding test goes through Bind, which
 * parses and creates in one step, then changes one side and checks whether the other follows.
 */
using System;
using System.Windows.Input;
using Xunit;

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    public class BindingTests
    {
        public class Model : Notifier
        {
            private string name;
            private int count;

            public string Name
            {
                get { return this.name; }
                set { this.SetProperty(ref this.name, value); }
            }

            public int Count
            {
                get { return this.count; }
                set { this.SetProperty(ref this.count, value); }
            }

            /// <summary>
            /// The dotted-path test changes Name on the child object, not Child itself.
            /// </summary>
            public Model Child { get; set; }

            /// <summary>
            /// The event-binding test points the view's Clicked event at this command.
            /// </summary>
            public ICommand Save { get; set; }
        }

        public class View : Notifier
        {
            private string text;

            public string Text
            {
                get { return this.text; }
                set { this.SetProperty(ref this.text, value); }
            }

            /// <summary>
            /// Receives the whole data context when a binding names no Source.
            /// </summary>
            public object Context { get; set; }

            public event EventHandler Clicked;

            /// <summary>
            /// Raises Clicked with the view as sender, which the event-binding test uses to run the
            /// bound command.
            /// </summary>
            public void Click() { this.Clicked(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Parses the string and hands the expression, the data context and the target to a fresh
        /// BindingFactory; exceptions from either step reach the caller, and the refusal tests rely
        /// on that.
        /// </summary>
        private static Binding Bind(string bindingString, object dataContext, object target)
        {
            return new BindingFactory().CreateBinding(new BindingParser().Parse(bindingString), dataContext, target);
        }

        [Fact]
        public void BindingParser_ParsesABindingString()
        {
            var parser = new BindingParser();

            // The nested {Self Source=Owner} expression sets the data context; the second
            // assertion reads its kind and source apart from the outer binding.
            var expression = parser.Parse("{Binding Source=Name,Target=Text,Mode=OneTime,DataContext={Self Source=Owner}}");

            Assert.Equal(("Name", "Text", BindingMode.OneTime), (expression.Source, expression.Target, expression.Mode));
            Assert.Equal((ObjectExpressionKind.Self, "Owner"), (expression.DataContext.ExpressionKind, expression.DataContext.Source));
            // Spaces around '=' and after commas give the same result as the packed form.
            var spaced = parser.Parse("{Binding Source = Name, Target = Text, Mode = TwoWay, DataContext = {Self Source = Owner}}");
            Assert.Equal(("Name", "Text", BindingMode.TwoWay, "Owner"), (spaced.Source, spaced.Target, spaced.Mode, spaced.DataContext.Source));
            // IsBinding accepts a braced Binding expression and rejects a bare property name.
            Assert.True(parser.IsBinding("{Binding Target=Text}"));
            Assert.False(parser.IsBinding("Text"));
        }

        [Fact]
        public void BindingParser_RefusesMalformedStringsAndWarnsOfUnknownArguments()
        {
            var parser = new BindingParser();
            // Records log entries so that the unknown argument's warning can be counted.
            var log = RecordingLogger.Install();

            // Each of these is refused: no braces, an argument without a value, an unknown mode, a
            // data context that is not a braced expression, and a nested {Parent} expression.
            Assert.ThrowsAny<Exception>(() => parser.Parse("Source=Name"));
            Assert.ThrowsAny<Exception>(() => parser.Parse("{Binding Target}"));
            Assert.ThrowsAny<Exception>(() => parser.Parse("{Binding Mode=Sideways}"));
            Assert.ThrowsAny<Exception>(() => parser.Parse("{Binding DataContext=Self}"));
            Assert.ThrowsAny<Exception>(() => parser.Parse("{Binding DataContext={Parent}}"));
            // An unknown argument such as Colour is no error: parsing goes on and leaves exactly
            // one Warning entry, so the refused strings above add no entry of their own.
            parser.Parse("{Binding Target=Text,Colour=Red}");

            Assert.Equal(LogLevel.Warning, Assert.Single(log.Entries).Level);
        }

        [Fact]
        public void BindingFactory_BindsAPropertyOfTheDataContextToTheTarget()
        {
            var model = new Model { Name = "a" };
            var view = new View();

            // With no Mode, the binding copies Name into Text at once.
            Bind("{Binding Source=Name,Target=Text}", model, view);
            Assert.Equal("a", view.Text);

            model.Name = "b";
            // Without TwoWay, writing the view does not flow back, so Name stays b.
            view.Text = "c";

            Assert.Equal("b", model.Name);
        }

        [Fact]
        public void TwoWayBinding_CarriesChangesBothWaysConvertingIntAndString()
        {
            var model = new Model { Name = "a", Count = 5 };
            var nameView = new View();
            var countView = new View();

            // Count is an int bound to the string Text: 5 arrives as "5", and "7" written to the
            // view comes back as 7.
            Bind("{Binding Source=Name,Target=Text,Mode=TwoWay}", model, nameView);
            Bind("{Binding Source=Count,Target=Text,Mode=TwoWay}", model, countView);
            Assert.Equal("5", countView.Text);

            model.Name = "b";
            Assert.Equal("b", nameView.Text);
            nameView.Text = "c";
            countView.Text = "7";

            Assert.Equal(("c", 7), (model.Name, model.Count));
        }

        [Fact]
        public void OneTimeBinding_DoesNotUpdate()
        {
            var model = new Model { Name = "a" };
            var view = new View();

            // OneTime copies a at bind time and ignores the later change to b.
            Bind("{Binding Source=Name,Target=Text,Mode=OneTime}", model, view);
            model.Name = "b";

            Assert.Equal("a", view.Text);
        }

        [Fact]
        public void BindingFactory_FollowsADottedPath()
        {
            var model = new Model { Child = new Model { Name = "a" } };
            var view = new View();

            // The path Child.Name is followed to the child model, so a change to the child's Name
            // reaches the view.
            Bind("{Binding Source=Child.Name,Target=Text}", model, view);
            model.Child.Name = "b";

            Assert.Equal("b", view.Text);
        }

        [Fact]
        public void BindingFactory_BindsAnEventToACommandAndNoSourceToTheDataContext()
        {
            var saves = 0;
            var model = new Model { Save = new Command(() => saves++) };
            var view = new View();

            // A Target that is an event gets the Source command, so each Clicked runs Save once.
            Bind("{Binding Source=Save,Target=Clicked}", model, view);
            // With no Source, the target property receives the data context object itself, which
            // is checked with Assert.Same.
            Bind("{Binding Target=Context}", model, view);
            view.Click();

            Assert.Equal(1, saves);
            Assert.Same(model, view.Context);
        }

        [Fact]
        public void BindingFactory_RefusesNoTargetAnUnknownPropertyAndASelfBinding()
        {
            var model = new Model();

            // A binding without Target gives ArgumentException, an unknown source property gives
            // some exception, and binding an object's Name to its own Name gives
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Bind("{Binding Source=Name}", model, new View()));
            Assert.ThrowsAny<Exception>(() => Bind("{Binding Source=Missing,Target=Text}", model, new View()));
            Assert.Throws<ArgumentException>(() => Bind("{Binding Source=Name,Target=Name}", model, model));
        }
    }
}
