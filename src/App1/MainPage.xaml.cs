/*
 * Builds a dictionary page. A side drawer holds a fixed text menu, and a Syncfusion list shows
 * terms read from a local SQLite table. The constructor fills the menu, opens the database
 * connection through the dependency service and binds the term list through TermCollection, which
 * loads the rows on its first read and caches them. Typing in the filter box installs FilterTerms
 * on the list's data source. Menu picks are matched by their text, and each non-null pick ends by
 * closing the drawer and clearing the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Xamarin.Forms;
using SQLite;

using Syncfusion.ListView.XForms.Control.Helpers;
using Syncfusion.ListView.XForms;

namespace App1

{
    public partial class MainPage : ContentPage
    {
        IAdInterstitial adInterstitial;
        SQLiteConnection dbConnection;
        /// <summary>
        /// The term list's inner container, taken once here and read in Lst_Loaded to size the
        /// list.
        /// </summary>
        VisualContainer visualContainer;

        /// <summary>
        /// Cache behind TermCollection; null means the rows have not been loaded yet.
        /// </summary>
        IEnumerable<Dictionarys> termCollection;
        ObservableCollection<Dictionarys> TermList;
        public MainPage()
        {
            InitializeComponent();

            navigationDrawer.DrawerWidth = 300;
            hamburgerButton.Image = (FileImageSource)ImageSource.FromFile("hamburgericon.png");
            List<string> list = new List<string>();
            list.Add("Home");
            list.Add("About Us");
            list.Add("Rate Us");
            list.Add("Need Help");
            list.Add("Share");
            list.Add("Privacy Policy");
            list.Add("More apps from BELDEBEX");
            list.Add("Exit");
            listView.ItemsSource = list;
            visualContainer = lst.GetVisualContainer();
            dbConnection = DependencyService.Get<IDBInterface>().CreateConnection();
            lst.Loaded += Lst_Loaded;
            lst.ItemsSource = TermCollection;
            adInterstitial = DependencyService.Get<IAdInterstitial>();
        }

        private void Show_Interstitial()
        {
            adInterstitial.ShowAd();
        }

        /// <summary>
        /// GetItems runs synchronously up to its first await, so TermList is already filled when it
        /// is copied into the cache.
        /// </summary>
        public IEnumerable<Dictionarys> TermCollection
        {
            get
            {
                if (termCollection == null)
                {
                    GetItems();
                    termCollection = TermList;
                }
                return termCollection;
            }
        }





        /// <summary>
        /// Copies each row of wordbook, sorted by Term ascending, into a new Dictionarys with only
        /// Term and Description set, and replaces TermList on every call. An empty table gives an
        /// empty collection.
        /// </summary>
        public async void GetItems()
        {
            List<Dictionarys> collection = dbConnection.Query<Dictionarys>("Select * From wordbook order by Term Asc");
            TermList = new ObservableCollection<Dictionarys>();
            foreach (var item in collection)
            {
                TermList.Add(new Dictionarys()
                {
                    Term = item.Term,
                    Description = item.Description,

                });
            }
            // The delay starts only after TermList is complete, so callers that read TermList
            // right after the call see every row.
            await Task.Delay(2000);
        }

        private void Lst_Loaded(object sender, ListViewLoadedEventArgs e)
        {
            // Looks up the container's TotalExtent property by name through reflection. The cast
            // on the next line requires that value to be a double.
            var extent = visualContainer.GetType().GetRuntimeProperties().FirstOrDefault(x => x.Name == "TotalExtent").GetValue(visualContainer);
            // Makes the list request exactly the height of its whole content.
            lst.HeightRequest = (double)extent;
        }

        private void hamburgerButton_Clicked(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
        }

        private async void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            // Each test must match a string added in the constructor exactly, so renaming a menu
            // entry means changing both places.
            if (e.SelectedItem.ToString() == "Home")
            {
                // the word list is already shown: only the drawer closes, below
            }
            else if (e.SelectedItem.ToString() == "About Us")
            {
                Show_Interstitial();
                await Navigation.PushAsync(new about());
            }
            else if (e.SelectedItem.ToString() == "Rate Us")
            {

                // The store identifier passed to the review service depends on the platform, and
                // any exception it throws is ignored.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    try
                    {
                        DependencyService.Get<Istorereview>().review("APP_STORE_APP_ID");
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    try
                    {
                        DependencyService.Get<Istorereview>().review("com.example.accountdictionary");
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    try
                    {
                        DependencyService.Get<Istorereview>().review("STORE_PACKAGE_NAME");
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            else if (e.SelectedItem.ToString() == "Share")
            {
                Show_Interstitial();
                Device.OpenUri(new Uri("https://fb.com/altatia"));
            }
            else if (e.SelectedItem.ToString() == "Privacy Policy")
            {
                Device.OpenUri(new Uri("http://apps-developer.example/privacy.html"));
            }
            else if (e.SelectedItem.ToString() == "Need Help")
            {
                Show_Interstitial();
                Device.OpenUri(new Uri("http://apps-developer.example"));
            }
            else if (e.SelectedItem.ToString() == "More apps from BELDEBEX")
            {
                Device.OpenUri(new Uri("http://apps-developer.example"));
            }
            else if (e.SelectedItem.ToString() == "Exit")
            {
                try
                {
                    var closeApp = DependencyService.Get<IAdInterstitial>();
                    // The exit call goes through the ad interface, and the null-conditional skips
                    // it when no implementation is registered.
                    closeApp?.closeApplication();
                }
                catch (Exception)
                {

                }
            }

            // Runs after every branch, Home included.
            navigationDrawer.ToggleDrawer();
            listView.SelectedItem = null;

        }

        private void OnFilterTextChanged(object sender, TextChangedEventArgs e)
        {
            // When the data source is still null, the keystroke is ignored and no filter is set.
            if (lst.DataSource != null)
            {
                lst.DataSource.Filter = FilterTerms;
                lst.DataSource.RefreshFilter();
            }
        }

        private bool FilterTerms(object obj)
        {
            // A null search shows every row, and an empty one also matches all rows, because
            // Contains("") is true. Both sides are lowercased, so "ac" matches "Account".
            var search = filterText.Text;
            if (search == null)
            {
                return true;
            }
            if ((obj as Dictionarys).Term.ToLower().Contains(search.ToLower()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void Switch_OnToggled(object sender, ToggledEventArgs e)
        {

        }
    }
}
