/*
 * Declares interfaces for opening a SQLite connection, requesting a review with text, loading and
 * showing interstitial ads, and closing the app.
 */
using Xamarin.Forms;
using SQLite;

namespace App1
{ 
    public interface IDBInterface
    {
        SQLiteConnection CreateConnection();
    }
    public interface Istorereview
    {
        void review(string text);
    }
    public interface IAdInterstitial
    {
        void ShowAd();
        void LoadAds();

        void closeApplication();
    }

}
