// Stand-in for Prism's RegionManager (Prism.Regions), written from the callers in this repository: the
// RegionName attached property declares a region on a ContentControl, which shows the region's active view.
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;

namespace Prism.Regions
{
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager),
                new PropertyMetadata(null, OnRegionNameChanged));

        public static string GetRegionName(DependencyObject obj) => (string)obj.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject obj, string value) => obj.SetValue(RegionNameProperty, value);

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ContentControl host) || !(e.NewValue is string name)) return;
            var region = new Region(name);
            region.ActiveViewChanged += view => host.Content = view;
            ServiceLocator.Current.GetInstance<IRegionManager>().Regions.Add(region);
        }

        public IRegionCollection Regions { get; } = new RegionCollection();

        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            if (!Regions.ContainsRegionWithName(regionName) ||
                !((RegionNavigationService)Regions[regionName].NavigationService).RequestNavigate(new Uri(source, UriKind.RelativeOrAbsolute), navigationParameters))
                Trace.TraceWarning($"navigation to {source} in region {regionName} failed");
        }
    }
}
