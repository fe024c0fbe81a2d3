// Stand-in for Xamarin.Forms (not served by NuGet here): the elements, events, navigation and
// services that the pages use, with no renderer. Xaml.cs builds the pages from their XAML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Element
    {
        internal readonly List<(PropertyInfo Property, string Path)> Bindings = new List<(PropertyInfo, string)>();
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public IList<Element> Children { get; } = new List<Element>();

        public object FindByName(string name) => Names.TryGetValue(name, out var found) ? found : null;

        public object BindingContext
        {
            set
            {
                // Copies each bound value once, and a null context or an unknown path throws here;
                // Xamarin.Forms tolerates both and keeps bindings updated.
                foreach (var (property, path) in Bindings)
                    property.SetValue(this, path == "" ? value : value.GetType().GetProperty(path).GetValue(value));
                // Overwrites every child's context, even one set on the child itself, where
                // Xamarin.Forms keeps an explicitly set one.
                foreach (var child in Children)
                    child.BindingContext = value;
            }
        }
    }

    public class View : Element
    {
        public double HeightRequest { get; set; }
        public IList<TapGestureRecognizer> GestureRecognizers { get; } = new List<TapGestureRecognizer>();
    }

    public class Page : Element
    {
        public NavigationPage Navigation { get; internal set; }
    }

    public class ContentPage : Page { }

    public class NavigationPage : Page
    {
        readonly Stack<Page> stack = new Stack<Page>();

        public NavigationPage(Page root) => PushAsync(root);

        public Page CurrentPage => stack.Peek();

        public Task PushAsync(Page page)
        {
            page.Navigation = this;
            stack.Push(page);
            return Task.CompletedTask;
        }

        public Task PopAsync()
        {
            if (stack.Count > 1)
                stack.Pop();
            return Task.CompletedTask;
        }
    }

    public class Application
    {
        public Page MainPage { get; set; }
    }

    public class Grid : View { }
    public class StackLayout : View { }
    public class ScrollView : View { }
    public class Image : View { }
    public class ViewCell : Element { }

    public class Label : View
    {
        public string Text { get; set; }
    }

    public class Button : View
    {
        public string Text { get; set; }
        public FileImageSource Image { get; set; }
        public event EventHandler Clicked;
        public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class SearchBar : View
    {
        string text;
        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get => text;
            set
            {
                if (text == value)
                    return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }
    }

    public class Switch : View
    {
        public event EventHandler<ToggledEventArgs> Toggled;
    }

    public class ListView : View
    {
        object selectedItem;
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public object SelectedItem
        {
            set
            {
                if (Equals(selectedItem, value))
                    return;
                selectedItem = value;
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
            }
        }
    }

    public class TapGestureRecognizer
    {
        public event EventHandler Tapped;
        public void SendTapped(View sender) => Tapped?.Invoke(sender, EventArgs.Empty);
    }

    public class DataTemplate
    {
        readonly Func<object> loadTemplate;
        public DataTemplate(Func<object> loadTemplate) => this.loadTemplate = loadTemplate;
        public object CreateContent() => loadTemplate();
    }

    public class ImageSource
    {
        /// <summary>
        /// The file name is ignored here.
        /// </summary>
        public static ImageSource FromFile(string file) => new FileImageSource();
    }

    public class FileImageSource : ImageSource { }
    public class TextChangedEventArgs : EventArgs { }
    public class ToggledEventArgs : EventArgs { }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem) => SelectedItem = selectedItem;
        public object SelectedItem { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementor) => Implementor = implementor;
        public Type Implementor { get; }
    }

    public static class DependencyService
    {
        /// <summary>
        /// Creates a new instance on each call; Xamarin.Forms by default hands back one shared
        /// instance.
        /// </summary>
        public static T Get<T>() where T : class =>
            AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => assembly.GetCustomAttributes<DependencyAttribute>())
                .Where(dependency => typeof(T).IsAssignableFrom(dependency.Implementor))
                .Select(dependency => (T)Activator.CreateInstance(dependency.Implementor))
                .FirstOrDefault();
    }

    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        /// <summary>
        /// Always Android here, whatever the host.
        /// </summary>
        public static string RuntimePlatform => Android;
        /// <summary>
        /// Prints the URI instead of opening it as Xamarin.Forms does.
        /// </summary>
        public static void OpenUri(Uri uri) => Console.WriteLine("open " + uri.OriginalString);
    }
}
