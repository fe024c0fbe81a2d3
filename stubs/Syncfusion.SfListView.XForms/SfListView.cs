// Stand-in for Syncfusion's SfListView (not served by NuGet here): the list, its DataSource that
// filters what is shown, and the VisualContainer whose TotalExtent the page reads; no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.ListView.XForms.Control.Helpers;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public class SfListView : View
    {
        public DataTemplate ItemTemplate { get; set; }
        public DataSource DataSource { get; private set; }
        public event EventHandler<ListViewLoadedEventArgs> Loaded;

        public IEnumerable ItemsSource
        {
            set
            {
                DataSource = new DataSource(value);
                // Raised on each ItemsSource set here; Syncfusion raises Loaded once, when the
                // list first loads in view.
                Loaded?.Invoke(this, new ListViewLoadedEventArgs());
            }
        }

        public VisualContainer GetVisualContainer() => new VisualContainer(this);
    }

    public class ListViewLoadedEventArgs : EventArgs { }

    public class DataSource
    {
        readonly IEnumerable source;

        public DataSource(IEnumerable source)
        {
            this.source = source;
            RefreshFilter();
        }

        public Predicate<object> Filter { get; set; }
        public IList<object> DisplayItems { get; private set; }

        public void RefreshFilter() => DisplayItems = source.Cast<object>().Where(item => Filter == null || Filter(item)).ToList();
    }
}

namespace Syncfusion.ListView.XForms.Control.Helpers
{
    public class VisualContainer
    {
        const double RowHeight = 48;
        readonly SfListView list;

        internal VisualContainer(SfListView list) => this.list = list;

        double TotalExtent => list.DataSource.DisplayItems.Count * RowHeight;
    }
}
