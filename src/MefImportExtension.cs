/*
 * A markup extension that fills a dependency property from the CommonServiceLocator at XAML load
 * time. ProvideValue checks that Contract is set and that the target is a dependency property on a
 * dependency object, throwing ArgumentException otherwise. It then resolves Contract at runtime,
 * or yields UnsetValue in the designer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using CommonServiceLocator;


namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Markup extension to resolve a mef contract (usually a viewmodel) at injection time as defined in xaml.
    /// </summary>
    public class MefImportExtension : MarkupExtension
    {
        /// <summary>
        /// The type to resolve; ProvideValue throws if it is still null.
        /// </summary>
        public Type Contract { get; set; }

        public bool IsDesigntimeSupported { get; set; }

        public MefImportExtension()
        {
        }

        public MefImportExtension(Type contract)
            : this(contract, false)
        {
        }

        public MefImportExtension(Type contract, bool isDesigntimeSupported)
        {
            Contract = contract;
            IsDesigntimeSupported = isDesigntimeSupported;
        }

        /// <summary>
        /// The target checks run before design-mode detection, so misuse in XAML fails both in the
        /// designer and at runtime.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Contract == null)
            {
                throw new ArgumentException("Contract must be set with the contract type");
            }

            var targetService = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (targetService == null)
            {
                throw new ArgumentException("IProvideValueTarget service is missing");
            }

            var dependencyObject = targetService.TargetObject as DependencyObject;
            if (dependencyObject == null)
            {
                throw new ArgumentException("The target object of ImportExtension markup extension must be a dependency object");
            }

            var dependencyProperty = targetService.TargetProperty as DependencyProperty;
            if (dependencyProperty == null)
            {
                throw new ArgumentException("The target property of ImportExtension markup extension must be a dependency property");
            }

            var contract = DependencyProperty.UnsetValue;

            // In the designer, UnsetValue is returned, which leaves the property at its default
            // instead of calling the locator.
            if (DesignerProperties.GetIsInDesignMode(dependencyObject))
            {
                contract = ImportDesigntimeContract();
            }
            else
            {
                contract = ImportRuntimeContract();
            }

            return contract;
        }

        private static object ImportDesigntimeContract()
        {
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Resolution goes through ServiceLocator.Current, which must be configured before the XAML
        /// loads, and the resolved instance is returned as is.
        /// </summary>
        private object ImportRuntimeContract()
        {
           return ServiceLocator.Current.GetInstance(Contract);
        }

    }

}
