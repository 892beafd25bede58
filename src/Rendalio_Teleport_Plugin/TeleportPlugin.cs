/*
 * Builds the plug-in's menu in Startup: each entry holds a factory, and activating it makes a new
 * window and shows it without waiting for it to close.
 */
using System;
using System.Windows.Forms;
using NWN2Toolset.Plugins;
using TD.SandBar;

namespace Rendalio_Teleport_Plugin
{
    /// <summary>
    /// The plug-in class the toolset loads. Its menu holds Configuration and one Teleport entry
    /// for each kind of object that Teleport_Load handles.
    /// </summary>
    public class TeleportPlugin : INWN2Plugin
    {
        /// <summary>
        /// Null until Startup runs, so PluginMenuItem is only usable after Startup.
        /// </summary>
        private MenuButtonItem myMenu;

        public string Name { get { return "Rendalio_Teleport_Plugin"; } }
        public string MenuName { get { return "Rendalio Teleport"; } }
        public MenuButtonItem PluginMenuItem { get { return myMenu; } }

        public void Load(INWN2PluginHost cHost)
        {
        }

        public void Startup(INWN2PluginHost cHost)
        {
            myMenu = new MenuButtonItem(MenuName);
            AddEntry("Configuration", delegate { return new Configuration(); });
            // The number handed to Teleport is paired with its menu text here; the trigger entry
            // uses 8, so the numbers don't follow menu order.
            AddEntry("Teleport: Placeable Instance", delegate { return new Teleport(1); });
            AddEntry("Teleport: Waypoint Instance", delegate { return new Teleport(2); });
            AddEntry("Teleport: Door Instance", delegate { return new Teleport(3); });
            AddEntry("Teleport: Trigger Instance", delegate { return new Teleport(8); });
            AddEntry("Teleport: Area", delegate { return new Teleport(4); });
            AddEntry("Teleport: Item Blueprint", delegate { return new Teleport(5); });
        }

        public void Shutdown(INWN2PluginHost cHost)
        {
        }

        public void Unload(INWN2PluginHost cHost)
        {
        }

        private void AddEntry(string sText, Func<Form> makeForm)
        {
            MenuButtonItem item = new MenuButtonItem(sText);
            // A new form is made on every activation, so choosing an entry twice opens two
            // windows.
            item.Activate += delegate { makeForm().Show(); };
            myMenu.Items.Add(item);
        }
    }
}
