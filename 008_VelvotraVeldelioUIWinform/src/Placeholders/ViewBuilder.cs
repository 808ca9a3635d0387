/*
 * Builds views through the global ServiceLocator and fills nested placeholders. Build registers
 * the type under its key if needed, resolves an instance and loads it. Load walks the control
 * tree, configures each DataContext and fills every placeholder with a view built by Build.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CommonServiceLocator;
using Velvotra.Veldelio.UI.Placeholders;
using Velvotra.Veldelio.UI.Services;

namespace Velvotra.Veldelio.UI.Winform.Placeholders
{
    public class ViewBuilder : IViewBuilder
    {
        public object Build(Type type, string key)
        {
            if (!ServiceLocator.Current.IsTypeRegistered(type, key))
            {
                ServiceLocator.Current.Register(type, key);
            }
            var view = ServiceLocator.Current.GetInstance(type, key);
            // A resolved value that is not a Control is returned unloaded.
            Load(view as Control);
            return view;
        }

        public void Load(object value)
        {
            var view = value as Control;
            if (view == null) return;
            // A parent is configured before its children. Placeholder children are skipped,
            // because Build already loads the view it creates for them.
            Configure(view);
            foreach (Control control in view.Controls)
            {
                if (control is IControlPlaceholder)
                {
                    var controlPlaceholder = (((control as IControlPlaceholder)));
                    var view2 = Build(controlPlaceholder.ViewType, controlPlaceholder.Key);
                    controlPlaceholder.SetView(view2);
                    continue;
                }

                Load(control);
            }
        }

        private void Configure(Control control)
        {
            if (control == null) return;
            // The property is found by name through reflection, so any control type with a
            // DataContext holding an IConfigurable gets configured.
            var prop = control.GetType().GetProperty("DataContext");
            if (prop != (PropertyInfo) null)
            {
                var configurable = prop.GetValue(control, null) as IConfigurable;
                if (configurable != null)
                {
                    configurable.Configure();
                }
            }
        }
    }
}
