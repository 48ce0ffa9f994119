// Stand-in for the Silverlight XAML reader: builds the objects that a markup names, as src/ uses them.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    public static class XamlReader
    {
        public static object Load(string xaml) => Read(XElement.Parse(xaml), null, null);

        // Reads into instance where given; names and events go to root, the component that the markup makes.
        internal static object Read(XElement element, object instance, FrameworkElement root)
        {
            object target = instance ?? Activator.CreateInstance(TypeOf(element.Name));
            root ??= target as FrameworkElement;
            foreach (XAttribute attribute in element.Attributes().Where(attribute => !attribute.IsNamespaceDeclaration))
                Apply(target, attribute, root);
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                {
                    PropertyInfo property = target.GetType().GetProperty(child.Name.LocalName.Split('.')[1]);
                    foreach (XElement value in child.Elements())
                    {
                        if (property.GetValue(target) is IList list)
                            list.Add(Read(value, null, root));
                        else
                            property.SetValue(target, Read(value, null, root));
                    }
                }
                else if (target is DataTemplate template)
                    template.Content = child;
                else
                {
                    FrameworkElement content = (FrameworkElement)Read(child, null, root);
                    if (target is Panel panel)
                        panel.Children.Add(content);
                    else
                        ((UserControl)target).Content = content;
                    content.Parent = (FrameworkElement)target;
                }
            }
            return target;
        }

        static void Apply(object target, XAttribute attribute, FrameworkElement root)
        {
            string name = attribute.Name.LocalName, value = attribute.Value;
            if (name == "Class")
                return;
            if (name == "Name")
            {
                if (target is FrameworkElement element)
                {
                    element.Name = value;
                    root.Names[value] = element;
                }
            }
            else if (name.Contains('.'))
            {
                string[] parts = name.Split('.');
                MethodInfo setter = TypeOf(attribute.Name.Namespace + parts[0]).GetMethod("Set" + parts[1]);
                setter.Invoke(null, new[] { target, Convert(value, setter.GetParameters()[1].ParameterType) });
            }
            else if (target.GetType().GetEvent(name) is EventInfo handler)
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, value));
            else
            {
                PropertyInfo property = target.GetType().GetProperty(name);
                // Only a "{Binding Path}" value is read as a markup extension. Unlike Silverlight,
                // other extensions such as StaticResource reach the converter as text, and options
                // after the path, as in "{Binding Name, Mode=TwoWay}", end up inside the path.
                if (!value.StartsWith("{Binding "))
                {
                    property.SetValue(target, Convert(value, property.PropertyType));
                    return;
                }
                Binding binding = new Binding(value.Substring(9).TrimEnd('}'));
                if (property.PropertyType == typeof(Binding))
                    property.SetValue(target, binding);
                else
                    ((FrameworkElement)target).Bind(property, binding);
            }
        }

        /// <summary>
        /// Convert.ChangeType with the invariant culture replaces Silverlight's type converters, so
        /// text such as a Thickness value cannot be converted here.
        /// </summary>
        static object Convert(string value, Type type) => type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

        // The default namespace holds System.Windows and System.Windows.Controls; clr-namespace:N;assembly=A is N in any loaded assembly.
        static Type TypeOf(XName name)
        {
            string[] namespaces = name.NamespaceName.StartsWith("clr-namespace:")
                ? new[] { name.NamespaceName.Substring(14).Split(';')[0] }
                : new[] { "System.Windows", "System.Windows.Controls" };
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => namespaces.Select(space => assembly.GetType(space + "." + name.LocalName))).First(type => type != null);
        }
    }
}
