// Stand-in for Xamarin's XAML build step (XamlG, not served by NuGet here): makes each page's
// InitializeComponent, which builds the page from its XAML at run time, and a field per x:Name.
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace XamlG
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var pages = context.AdditionalTextsProvider.Where(file => file.Path.EndsWith(".xaml"));
            context.RegisterSourceOutput(pages, (output, file) =>
            {
                var xaml = file.GetText().ToString();
                var root = XDocument.Parse(xaml).Root;
                var name = (string)root.Attribute(X + "Class");
                var dot = name.LastIndexOf('.');
                var fields = root.Descendants()
                    .Where(e => e.Attribute(X + "Name") != null && !e.Ancestors().Any(a => a.Name.LocalName == "DataTemplate"))
                    .Select(e => (Name: (string)e.Attribute(X + "Name"), Type: TypeName(e.Name)))
                    .ToList();
                var code = new StringBuilder($"namespace {name.Substring(0, dot)}\n{{\n    partial class {name.Substring(dot + 1)}\n    {{\n");
                foreach (var field in fields)
                    code.Append($"        {field.Type} {field.Name};\n");
                code.Append("        void InitializeComponent()\n        {\n");
                // The XAML is inlined as a verbatim string here, where Xamarin's build loads it
                // from the page's embedded resource.
                code.Append($"            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, @\"{xaml.Replace("\"", "\"\"")}\");\n");
                foreach (var field in fields)
                    code.Append($"            {field.Name} = ({field.Type})FindByName(\"{field.Name}\");\n");
                output.AddSource(name + ".g.cs", code.Append("        }\n    }\n}\n").ToString());
            });
        }

        static string TypeName(XName name) => "global::" + (name.NamespaceName.StartsWith("clr-namespace:")
            ? name.NamespaceName.Substring(14).Split(';')[0] : "Xamarin.Forms") + "." + name.LocalName;
    }
}
