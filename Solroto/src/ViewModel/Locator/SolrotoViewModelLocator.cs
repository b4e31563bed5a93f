/*
 * Supplies view models to views by exposing one read-only property per view model interface, each
 * of which delegates to GetCorrectViewModel. That method returns a new mock instance when running
 * inside a designer, and otherwise resolves the interface from the Autofac container stored in the
 * ViewModelContainer dependency property. When the locator is declared in XAML, EndInit runs after
 * its properties are applied and rejects a null container.
 */
using Autofac;
using Solroto.ViewModel.Interfaces;
using Solroto.ViewModel.Interfaces.ViewModels.Container.ImportWizardPages;
using Solroto.ViewModel.Mocks;
using Solroto.ViewModel.Mocks.ViewModels;
using Solroto.ViewModel.Mocks.ViewModels.Container;
using Solroto.ViewModel.Mocks.ViewModels.Container.WizardPages;
using Solroto.ViewModel.Mocks.ViewModels.Dashboard;
using Solroto.ViewModel.ViewModels.Container;
using System;
using System.ComponentModel;
using System.Windows;
using IContainer = Autofac.IContainer;

#pragma warning disable 1591

namespace Solroto.ViewModel.Locator
{
    public class SolrotoViewModelLocator : DependencyObject, INotifyPropertyChanged, ISupportInitialize
    {
        /// <summary>
        /// A bare DependencyObject whose only role is to be the target of the design-mode query in
        /// IsInDesignMode.
        /// </summary>
        private readonly DependencyObject _dummy = new DependencyObject();

        /// <summary>
        /// The default value is a single MockAutofacContainer created once in the metadata, so
        /// every locator that never sets its own container shares that one instance.
        /// </summary>
        public static readonly DependencyProperty ViewModelContainerProperty = DependencyProperty.Register(
            "ViewModelContainer", typeof(IContainer), typeof(SolrotoViewModelLocator),
            new PropertyMetadata(new MockAutofacContainer()));

        private ILifetimeScope lifetimeScope;

        /// <summary>
        /// Reads and writes go through the dependency property, so values assigned from XAML,
        /// bindings or code all land in the same store that GetCorrectViewModel reads.
        /// </summary>
        public IContainer ViewModelContainer
        {
            get { return (IContainer)GetValue(ViewModelContainerProperty); }
            set
            {
                SetValue(ViewModelContainerProperty, value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Viewmodel of the dashboard view
        /// </summary>
        public IDashboardViewModel DashboardViewModel
        {
            // Each read of a property like this calls GetCorrectViewModel again; whether the same
            // object comes back outside design mode depends on how the container registered the
            // interface.
            get { return GetCorrectViewModel<IDashboardViewModel, MockDashboardViewModel>(); }
        }

        /// <summary>
        /// Viewmodel of the container view
        /// </summary>
        public Interfaces.Container.IContainerViewModel ContainerViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Container.IContainerViewModel, MockContainerViewModel>(); }
        }

        /// <summary>
        /// Viewmodel of the footer
        /// </summary>
        public Interfaces.Dashboard.IFooterViewModel DashboardFooterViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Dashboard.IFooterViewModel, MockFooterViewModel>(); }
        }

        /// <summary>
        /// Viewmodel of the main view
        /// </summary>
        public IMainViewModel MainViewModel
        {
            get { return GetCorrectViewModel<IMainViewModel, MockMainViewModel>(); }
        }

        /// <summary>
        /// Viewmodel of the password page
        /// </summary>
        public IMountViewModel PasswordViewModel
        {
            get { return GetCorrectViewModel<IMountViewModel, MockPasswordViewModel>(); }
        }

        public Interfaces.Container.ICreateContainerViewModel CreateContainerViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Container.ICreateContainerViewModel, MockCreateContainerViewModel>(); }
        }

        public Interfaces.Container.IEditContainerViewModel EditContainerViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Container.IEditContainerViewModel, MockEditContainerViewModel>(); }
        }

        public ISolrotoSettingsViewModel SolrotoSettingsViewModel
        {
            get { return GetCorrectViewModel<ISolrotoSettingsViewModel, MockSolrotoSettingsViewModel>(); }
        }

        public IChangePasswordViewModel ChangePasswordViewModel
        {
            get { return GetCorrectViewModel<IChangePasswordViewModel, MockChangePasswordViewModel>(); }
        }

        public IChooseSafeIconViewModel ChooseSafeIconViewModel
        {
            get { return GetCorrectViewModel<IChooseSafeIconViewModel, MockChooseSafeIconViewModel>(); }
        }

        public Interfaces.Container.ICreateContainerWizardViewModel CreateContainerWizardViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Container.ICreateContainerWizardViewModel, MockCreateContainerWizardViewModel>(); }
        }

        public Interfaces.Container.WizardPages.ICreateContainerNameLocationPageViewModel CreateContainerNameLocationPageViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Container.WizardPages.ICreateContainerNameLocationPageViewModel, MockCreateContainerNameLocationPageViewModel>(); }
        }

        public Interfaces.Container.WizardPages.ICreateContainerSizePageViewModel CreateContainerSizePageViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Container.WizardPages.ICreateContainerSizePageViewModel, MockCreateContainerSizePageViewModel>(); }
        }

        public Interfaces.Container.WizardPages.ICreateContainerPasswordPageViewModel CreateContainerPasswordPageViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Container.WizardPages.ICreateContainerPasswordPageViewModel, MockCreateContainerPasswordPageViewModel>(); }
        }

        public Interfaces.Container.WizardPages.ICreateContainerSummaryPageViewModel CreateContainerSummaryPageViewModel
        {
            get { return GetCorrectViewModel<Interfaces.Container.WizardPages.ICreateContainerSummaryPageViewModel, MockCreateContainerSummaryPageViewModel>(); }
        }

        public IImportContainerViewModel ImportContainerViewModel
        {
            get { return GetCorrectViewModel<IImportContainerViewModel, MockImportContainerViewModel>(); }
        }

        /// <summary>
        /// T is the interface that is returned and resolved, and U is a mock that implements T and
        /// has a parameterless constructor. For example, DashboardViewModel passes
        /// IDashboardViewModel and MockDashboardViewModel, giving a new MockDashboardViewModel in
        /// the designer and the container's IDashboardViewModel at run time.
        /// </summary>
        public T GetCorrectViewModel<T, U>()
            where T : class
            where U : T, new()
        {
            // Checked before the container so the designer never depends on run-time
            // registrations.
            if (IsInDesignMode()) return new U();

            // Because of the metadata default, this is null only when the container was explicitly
            // set to null.
            if (ViewModelContainer == null)
            {
                throw new ArgumentNullException(
                    "Please initialize DasboardViewModel in App.xaml.cs");
            }

            // Autofac's Resolve throws if T has no registration in the container.
            return ViewModelContainer.Resolve<T>();
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Invoked through ISupportInitialize after property assignments finish, so the null check
        /// sees the final container value rather than an intermediate one.
        /// </summary>
        public void EndInit()
        {
            if (ViewModelContainer == null)
            {
                throw new ArgumentException("Please set the ViewModelContainer dependency in ViewModelContainer");
            }
        }

        #region Private Methods

        /// <summary>
        /// Reads the designer attached property from the private dummy object, since any
        /// DependencyObject reports the same design-mode flag.
        /// </summary>
        private bool IsInDesignMode()
        {
            return DesignerProperties.GetIsInDesignMode(_dummy);
        }

        #endregion
    }

}
