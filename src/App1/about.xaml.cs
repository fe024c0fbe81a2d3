/*
 * Code-behind for a Xamarin.Forms page whose tap handlers either pop this page off the navigation
 * stack, open a fixed web address with Device.OpenUri, or call review on a platform-specific
 * Istorereview implementation with an identifier chosen by runtime platform.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App1
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class about : ContentPage
    {
        public about()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns to whichever page pushed this one; OnButtonTapped does exactly the same.
        /// </summary>
        void hamburgerButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
           
        }
        void OnButtonTapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();

        }
        void OnButtonTappeds(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://studio.example"));
        }
       
        void shareButton_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://fb.com/examplestudio"));
        }
        void shareButton1_Clicked(object sender, EventArgs e)
        {
            // Each platform passes its own identifier, and any other platform does nothing.
            // Exceptions from resolving or calling the service, such as a null result when no
            // implementation is registered, are caught and dropped, so the tap has no visible
            // effect.
            if (Device.RuntimePlatform == Device.iOS)
            {
                try
                {
                    DependencyService.Get<Istorereview>().review("YOUR_APP_STORE_ID");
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
        }

        /// <summary>
        /// Opens the same address as OnButtonTappeds.
        /// </summary>
        void shareButton2_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://studio.example"));
        }
    }
}
