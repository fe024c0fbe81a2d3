/*
 * Registers, for DependencyService, a SQLite connection to wordbook.db in the program's base
 * directory and a review action that opens the store page for the given app id.
 */
using System;
using System.IO;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(App1.DBInterface))]
[assembly: Dependency(typeof(App1.StoreReview))]

namespace App1
{
    public class DBInterface : IDBInterface
    {
        public SQLiteConnection CreateConnection()
        {
            return new SQLiteConnection(Path.Combine(AppContext.BaseDirectory, "wordbook.db"));
        }
    }

    public class StoreReview : Istorereview
    {
        public void review(string text)
        {
            Device.OpenUri(new Uri("market://details?id=" + text));
        }
    }
}
