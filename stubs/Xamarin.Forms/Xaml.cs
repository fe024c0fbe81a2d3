// Stand-in for Xamarin.Forms' XAML loader (not served by NuGet here): builds a page's element tree
// from its XAML, hooks the page's handlers and keeps each {Binding} for the BindingContext.
// Attributes that only a renderer reads have no property here and are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Compile }

    public class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions options) { }
    }

    public static class Extensions
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml) where TXaml : Element
        {
            Build(XDocument.Parse(xaml).Root, view, view, view.Names);
            return view;
        }

        static object Create(XElement xml, Element root, Dictionary<string, object> names)
        {
            if (xml.Name.LocalName == "DataTemplate")
                return new DataTemplate(() => Create(xml.Elements().First(), root, new Dictionary<string, object>()));
            var ns = xml.Name.NamespaceName;
            if (!ns.StartsWith("clr-namespace:"))
                ns = "clr-namespace:Xamarin.Forms;assembly=Xamarin.Forms";
            var clr = ns.Substring(14).Split(";assembly=");
            var assembly = clr.Length > 1 ? Assembly.Load(clr[1]) : root.GetType().Assembly;
            return Build(xml, Activator.CreateInstance(assembly.GetType(clr[0] + "." + xml.Name.LocalName)), root, names);
        }

        static object Build(XElement xml, object target, Element root, Dictionary<string, object> names)
        {
            var type = target.GetType();
            foreach (var attribute in xml.Attributes())
            {
                var value = attribute.Value;
                // Event handlers are looked up only among the root's non-public instance methods,
                // where Xamarin.Forms also finds public ones.
                if (attribute.Name == X + "Name")
                    names[value] = target;
                else if (type.GetEvent(attribute.Name.LocalName) is EventInfo handler)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root,
                        root.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.NonPublic)));
                else if (type.GetProperty(attribute.Name.LocalName) is PropertyInfo property)
                {
                    // Only string and primitive values are set here; values Xamarin.Forms would
                    // convert, such as enums, colors or thicknesses, are dropped.
                    if (value.StartsWith("{Binding"))
                        ((Element)target).Bindings.Add((property, value.Substring(8).TrimEnd('}').Trim()));
                    else if (property.PropertyType == typeof(string) || property.PropertyType.IsPrimitive)
                        property.SetValue(target, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            foreach (var child in xml.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                    ((Element)target).Children.Add((Element)Create(child, root, names));
                else if (type.GetProperty(child.Name.LocalName.Substring(dot + 1)) is PropertyInfo property)
                    foreach (var value in child.Elements().Select(element => Create(element, root, names)))
                    {
                        if (property.GetValue(target) is IList list)
                            list.Add(value);
                        else
                            property.SetValue(target, value);
                    }
            }
            return target;
        }
    }
}
