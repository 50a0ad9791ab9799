/*
 * Unit tests for the toolkit's MVVM pieces. They cover a type resolver that builds objects from
 * registrations and constructor parameters, a view-model resolver that maps view types to
 * view-model types through it, the ViewModel base's null checks, and Notifier's change events. The
 * nested types are fixtures: an interface with one implementation, a consumer taking both, a class
 * with two constructors, a view model with its page, and a notifying person. Each test makes its
 * own resolver, so no registration carries over between tests.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    public class MvvmTests
    {
        public interface IGreeter
        {
        }

        public class Greeter : IGreeter
        {
        }

        public class Consumer
        {
            /// <summary>
            /// Asks for both the interface and the concrete class, so resolving it needs one
            /// argument from a registration and one the resolver must build by itself; only the
            /// interface argument is kept.
            /// </summary>
            public Consumer(IGreeter greeter, Greeter plain)
            {
                this.Greeter = greeter;
            }

            public IGreeter Greeter { get; private set; }
        }

        public class TwoConstructors
        {
            public TwoConstructors() { }

            public TwoConstructors(int value) { }
        }

        public class PageViewModel : ViewModel
        {
            public PageViewModel(INavigation navigation, IUserInterface userInterface)
                : base(navigation, userInterface)
            {
            }
        }

        public class Page
        {
        }

        public class Person : Notifier
        {
            private string name;

            public string Name
            {
                get { return this.name; }
                // SetProperty is expected to store the value and raise PropertyChanged only when
                // it differs, as the notifier test checks by assigning the same name twice.
                set { this.SetProperty(ref this.name, value); }
            }

            public void NotifyName() { this.NotifyPropertyChanged(() => this.Name); }

            /// <summary>
            /// Passes a name that no property of this class has; the test expects it to be raised
            /// exactly as given.
            /// </summary>
            public void NotifyByName() { this.NotifyPropertyChanged("Age"); }

            /// <summary>
            /// The lambda returns a constant rather than accessing a property, so no name can be
            /// read from it; the test expects an ArgumentException.
            /// </summary>
            public void NotifyConstant() { this.NotifyPropertyChanged(() => 1); }
        }

        [Fact]
        public void TypeResolver_BuildsATypeFromItsConstructorsRegisteredParameters()
        {
            var resolver = new TypeResolver();
            resolver.RegisterType<IGreeter, Greeter>();

            // Only IGreeter is registered, yet the test expects Consumer and its concrete Greeter
            // argument to be built without further setup.
            var consumer = resolver.Resolve<Consumer>();

            Assert.IsType<Greeter>(consumer.Greeter);
        }

        [Fact]
        public void TypeResolver_RegistersCreatorsSingletonsAndTypesThemselves()
        {
            var resolver = new TypeResolver();
            var created = 0;
            resolver.RegisterType<IGreeter, Greeter>(() => { created++; return new Greeter(); });
            // Built with nulls only so that an instance can be registered; the test expects
            // Resolve to hand back this same object.
            var single = new Consumer(null, null);
            resolver.RegisterType(single);
            resolver.RegisterType<Greeter>();

            resolver.Resolve(typeof(IGreeter));
            resolver.Resolve<IGreeter>();

            // The Type overload and the generic overload of Resolve each ran the creator once, so
            // the counter reaches two.
            Assert.Equal(2, created);
            Assert.Same(single, resolver.Resolve<Consumer>());
            // Registering a class as itself yields a fresh instance on each resolve, unlike the
            // instance registration above.
            Assert.NotSame(resolver.Resolve<Greeter>(), resolver.Resolve<Greeter>());
        }

        [Fact]
        public void TypeResolver_RefusesASecondRegistrationAndTypesItCannotBuild()
        {
            var resolver = new TypeResolver();
            resolver.RegisterType<IGreeter, Greeter>();

            Assert.ThrowsAny<Exception>(() => resolver.RegisterType<IGreeter>(new Greeter()));
            Assert.ThrowsAny<Exception>(() => new TypeResolver().Resolve<IGreeter>());
            // TwoConstructors has a parameterless constructor and an int constructor; the test
            // expects the resolver to refuse rather than pick one.
            Assert.ThrowsAny<Exception>(() => resolver.Resolve<TwoConstructors>());
        }

        [Fact]
        public void ViewModelResolver_ResolvesTheViewModelMappedToAView()
        {
            var types = new TypeResolver();
            // CallRecorder proxies give the resolver instances of both interfaces, so
            // PageViewModel's constructor can be filled.
            types.RegisterType(CallRecorder.Create<INavigation>());
            types.RegisterType(CallRecorder.Create<IUserInterface>());
            var resolver = new ViewModelResolver(types);
            resolver.Register(typeof(Page), typeof(PageViewModel));

            var viewModel = (PageViewModel)resolver.Resolve(typeof(Page));

            Assert.NotNull(viewModel.Navigation);
            // Without the singleton flag, each resolve builds a new view model.
            Assert.NotSame(viewModel, resolver.Resolve(typeof(Page)));
        }

        [Fact]
        public void ViewModelResolver_KeepsSingletonsAndRefusesASecondMapping()
        {
            var resolver = new ViewModelResolver(new TypeResolver());
            // The true argument asks for one shared instance. The mapped type need not derive from
            // ViewModel, as Greeter here does not.
            resolver.Register(typeof(Page), typeof(Greeter), true);

            Assert.Same(resolver.Resolve(typeof(Page)), resolver.Resolve(typeof(Page)));
            // A view type with no mapping yields null rather than an exception.
            Assert.Null(resolver.Resolve(typeof(Person)));
            Assert.ThrowsAny<Exception>(() => resolver.Register(typeof(Page), typeof(Greeter)));
        }

        [Fact]
        public void ViewModel_NeedsNavigationAndUserInterface()
        {
            Assert.Throws<ArgumentNullException>(() => new PageViewModel(null, CallRecorder.Create<IUserInterface>()));
            Assert.Throws<ArgumentNullException>(() => new PageViewModel(CallRecorder.Create<INavigation>(), null));
        }

        [Fact]
        public void Notifier_RaisesPropertyChangedOnlyWhenTheValueChanges()
        {
            var person = new Person();
            var changed = new List<string>();
            person.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            person.Name = "Ada";
            person.Name = "Ada";
            person.NotifyName();
            person.NotifyByName();

            // The first assignment raises Name and the repeated Ada raises nothing. NotifyName
            // then raises Name and NotifyByName raises Age.
            Assert.Equal(new[] { "Name", "Name", "Age" }, changed);
            Assert.Throws<ArgumentException>(() => person.NotifyConstant());
        }
    }
}
