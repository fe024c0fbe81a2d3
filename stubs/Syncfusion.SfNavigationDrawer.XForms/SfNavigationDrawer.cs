// Stand-in for Syncfusion's SfNavigationDrawer (not served by NuGet here): holds its views and opens
// or closes the drawer; no renderer.
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public class SfNavigationDrawer : View
    {
        public View ContentView { get; set; }
        public View DrawerHeaderView { get; set; }
        public View DrawerContentView { get; set; }
        public double DrawerWidth { get; set; }
        public double DrawerHeaderHeight { get; set; }
        /// <summary>
        /// Syncfusion lets IsOpen be set; here only ToggleDrawer changes it.
        /// </summary>
        public bool IsOpen { get; private set; }

        public void ToggleDrawer() => IsOpen = !IsOpen;
    }
}
