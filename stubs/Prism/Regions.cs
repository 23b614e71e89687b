// Stand-in for Prism's regions and navigation (Prism.Regions), written from the callers in this repository.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using Prism.Ioc;
using Prism.Mvvm;

namespace Prism.Regions
{
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        public void Add(string key, object value) => entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => entries.Any(e => e.Key == key);

        public T GetValue<T>(string key)
        {
            TryGetValue(key, out T value);
            return value;
        }

        private bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in entries)
            {
                if (entry.Key != key) continue;
                if (entry.Value is T typed) value = typed;
                else if (entry.Value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
                    value = (T)Convert.ChangeType(entry.Value, typeof(T));
                else value = default(T);
                return true;
            }
            value = default(T);
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NavigationContext
    {
        public NavigationContext(IRegionNavigationService navigationService, NavigationParameters parameters)
        {
            NavigationService = navigationService;
            Parameters = parameters ?? new NavigationParameters();
        }

        public IRegionNavigationService NavigationService { get; }

        public NavigationParameters Parameters { get; }
    }

    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);

        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IRegionNavigationJournalEntry
    {
        Uri Uri { get; }

        NavigationParameters Parameters { get; }
    }

    public class RegionNavigationJournalEntry : IRegionNavigationJournalEntry
    {
        public Uri Uri { get; set; }

        public NavigationParameters Parameters { get; set; }
    }

    public interface IRegionNavigationJournal
    {
        void GoBack();

        void RecordNavigation(IRegionNavigationJournalEntry entry);
    }

    public class RegionNavigationJournal : IRegionNavigationJournal
    {
        // Named backStack: callers read it by reflection to drop entries before GoBack.
        private readonly Stack<IRegionNavigationJournalEntry> backStack = new Stack<IRegionNavigationJournalEntry>();
        private bool goingBack;

        public RegionNavigationJournal(RegionNavigationService navigationTarget)
        {
            NavigationTarget = navigationTarget;
        }

        public RegionNavigationService NavigationTarget { get; }

        public bool CanGoBack => backStack.Count > 0;

        public IRegionNavigationJournalEntry CurrentEntry { get; private set; }

        public void GoBack()
        {
            if (!CanGoBack) return;
            var entry = backStack.Peek();
            goingBack = true;
            try
            {
                if (!NavigationTarget.RequestNavigate(entry.Uri, entry.Parameters)) return;
            }
            finally
            {
                goingBack = false;
            }
            backStack.Pop();
            CurrentEntry = entry;
        }

        public void RecordNavigation(IRegionNavigationJournalEntry entry)
        {
            if (goingBack) return;
            if (CurrentEntry != null) backStack.Push(CurrentEntry);
            CurrentEntry = entry;
        }
    }

    public interface IRegionNavigationService
    {
        IRegion Region { get; }

        IRegionNavigationJournal Journal { get; }
    }

    public class RegionNavigationService : IRegionNavigationService
    {
        public RegionNavigationService(IRegion region)
        {
            Region = region;
            Journal = new RegionNavigationJournal(this);
        }

        public IRegion Region { get; }

        public IRegionNavigationJournal Journal { get; }

        // Reuses a view of the registered type that agrees to be the target, else builds one from the
        // container by name; the view left and the view reached (and their DataContexts) are told.
        public bool RequestNavigate(Uri source, NavigationParameters parameters)
        {
            var name = source.OriginalString;
            Type viewType;
            lock (ContainerExtensions.NavigationViews)
            {
                if (!ContainerExtensions.NavigationViews.TryGetValue(name, out viewType)) return false;
            }
            var context = new NavigationContext(this, parameters);
            var view = Region.Views.FirstOrDefault(v => v.GetType() == viewType && Targets(v).All(t => t.IsNavigationTarget(context)));
            if (view == null)
            {
                view = ServiceLocator.Current.GetInstance<IContainerProvider>().Resolve(typeof(object), name);
                if (GetDataContext(view) == null)
                    ViewModelLocationProvider.AutoWireViewModelChanged(view, (v, vm) => v.GetType().GetProperty("DataContext")?.SetValue(v, vm));
                Region.Add(view);
            }
            if (Region.ActiveView != null && Region.ActiveView != view)
                foreach (var aware in Targets(Region.ActiveView)) aware.OnNavigatedFrom(context);
            Region.Activate(view);
            Journal.RecordNavigation(new RegionNavigationJournalEntry { Uri = source, Parameters = context.Parameters });
            foreach (var aware in Targets(view)) aware.OnNavigatedTo(context);
            return true;
        }

        private static object GetDataContext(object view) => view.GetType().GetProperty("DataContext")?.GetValue(view);

        private static IEnumerable<INavigationAware> Targets(object view)
        {
            if (view is INavigationAware v) yield return v;
            if (GetDataContext(view) is INavigationAware vm && !ReferenceEquals(vm, view)) yield return vm;
        }
    }

    public interface IRegion
    {
        string Name { get; }

        IEnumerable<object> Views { get; }

        object ActiveView { get; }

        IRegionNavigationService NavigationService { get; }

        void Add(object view);

        void Activate(object view);
    }

    public class Region : IRegion
    {
        private readonly List<object> views = new List<object>();

        public Region(string name)
        {
            Name = name;
            NavigationService = new RegionNavigationService(this);
        }

        public event Action<object> ActiveViewChanged;

        public string Name { get; }

        public IEnumerable<object> Views => views;

        public object ActiveView { get; private set; }

        public IRegionNavigationService NavigationService { get; }

        public void Add(object view)
        {
            if (!views.Contains(view)) views.Add(view);
        }

        public void Activate(object view)
        {
            ActiveView = view;
            ActiveViewChanged?.Invoke(view);
        }
    }

    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }

        bool ContainsRegionWithName(string regionName);

        void Add(IRegion region);
    }

    public class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        public IRegion this[string regionName] => regions[regionName];

        public bool ContainsRegionWithName(string regionName) => regions.ContainsKey(regionName);

        // A view built again declares its region again; the newer host replaces the old one.
        public void Add(IRegion region) => regions[region.Name] = region;
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);
    }
}
