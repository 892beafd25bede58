// The host example: does the toolset's part for the plug-in. It opens a module folder, fills it
// with one area holding one instance of each kind and a few item blueprints, shows the main
// window, and loads the plug-in assemblies beside it into its Plugins menu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.Plugins;
using OEIShared.IO;
using OEIShared.Utils;
using TD.SandBar;

namespace ToolsetHost
{
    /// <summary>
    /// Host instances carry no state: every member here is static, and a new Host is made only to
    /// be handed to each plug-in's Load and Startup as its host.
    /// </summary>
    public class Host : INWN2PluginHost
    {
        /// <summary>Opens the module in the folder, as the toolset does, with its sample content.</summary>
        public static NWN2ToolsetMainForm OpenModule(string moduleFolder)
        {
            // A toolset folder beside the executable becomes the resource base directory, where
            // 2DA tables are read from Data/2DA, but only when NWN2_TOOLSET_DIR is unset and that
            // folder exists; otherwise ResourceManager keeps its own default.
            string baseFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "toolset");
            if (Environment.GetEnvironmentVariable("NWN2_TOOLSET_DIR") == null && Directory.Exists(baseFolder))
                ResourceManager.Instance.BaseDirectory = baseFolder;
            NWN2ToolsetMainForm main = new NWN2ToolsetMainForm();
            string folder = Path.GetFullPath(moduleFolder);
            // The module is named after the last folder segment; trimming a trailing separator
            // first means a folder given as demo followed by a separator still gives demo rather
            // than an empty name.
            NWN2GameModule module = new NWN2GameModule(Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar)), folder);
            NWN2GameArea area = new NWN2GameArea { Name = "Area 1" };
            // Event scripts the sample module holds for its instances, if any.
            ushort nss = BWResourceTypes.GetResourceType("nss");
            // FindResource matches the file name without regard to case and gives null when the
            // .nss file is absent, so each event property here is either a found script or null.
            area.Instances.Add(new NWN2PlaceableInstance { Tag = "portal_stone", OnUsed = module.Repository.FindResource(new OEIResRef("stone_used"), nss) });
            area.Instances.Add(new NWN2WaypointInstance { Tag = "wp_arrival" });
            area.Instances.Add(new NWN2DoorInstance { Tag = "door_gate", OnClick = module.Repository.FindResource(new OEIResRef("gate_click"), nss) });
            area.Instances.Add(new NWN2TriggerInstance { Tag = "trigger_circle", OnEnter = module.Repository.FindResource(new OEIResRef("circle_enter"), nss) });
            module.Areas.Add(area);
            // Each pair is a tag and a display name; the tag also becomes the blueprint's resref,
            // so finding resref key_red gives the first blueprint.
            foreach (string[] item in new[] { new[] { "key_red", "Red Key" }, new[] { "key_blue", "Blue Key" }, new[] { "scroll_recall", "Scroll of Recall" } })
            {
                NWN2ItemBlueprint blueprint = new NWN2ItemBlueprint { Tag = item[0] };
                blueprint.ResourceName.Value = item[0];
                blueprint.LocalizedName.SetString(item[1], BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);
                module.Items.Add(blueprint);
            }
            main.Module = module;
            main.ShowResource(area);
            return main;
        }

        /// <summary>Loads each plug-in in the folder: makes its INWN2Plugin class, calls Load and Startup.</summary>
        public static List<INWN2Plugin> LoadPlugins(string folder, INWN2PluginHost host)
        {
            List<INWN2Plugin> plugins = new List<INWN2Plugin>();
            // Only DLLs in this folder itself (not subfolders) whose file name contains Plugin are
            // loaded, for example Rendalio_Teleport_Plugin.dll.
            foreach (string file in Directory.GetFiles(folder, "*Plugin*.dll"))
            {
                // Interfaces fail the IsAbstract test, so only concrete classes implementing
                // INWN2Plugin are made, each through its public parameterless constructor; one
                // assembly can supply several plug-ins.
                foreach (Type type in Assembly.LoadFrom(file).GetTypes().Where(t => typeof(INWN2Plugin).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    INWN2Plugin plugin = (INWN2Plugin)Activator.CreateInstance(type);
                    // Load comes before Startup; a plug-in such as TeleportPlugin builds its menu
                    // in Startup, so PluginMenuItem is only read after both have run.
                    plugin.Load(host);
                    plugin.Startup(host);
                    plugins.Add(plugin);
                }
            }
            return plugins;
        }

        /// <summary>The property panel's text: the object's variables and event scripts.</summary>
        public static string Describe(object selected)
        {
            // A cleared list selection gives a null SelectedItem, which shows as empty text.
            if (selected == null)
                return "";
            List<string> lines = new List<string> { selected.ToString() };
            // Every public property becomes a name: value line, with collections shown as counts,
            // so an item blueprint with two item properties shows Properties: 2 entries; Variables
            // is left out here and listed one variable a line below.
            foreach (PropertyInfo property in selected.GetType().GetProperties().Where(p => p.Name != "Variables" && p.Name != "LocalizedName"))
            {
                object value = property.GetValue(selected);
                if (value is System.Collections.ICollection)
                    value = ((System.Collections.ICollection)value).Count + " entries";
                lines.Add(property.Name + ": " + value);
            }
            // This lookup needs a Variables property of this type, which the area, each instance
            // and each blueprint shown here all have.
            NWN2ScriptVarTable variables = (NWN2ScriptVarTable)selected.GetType().GetProperty("Variables").GetValue(selected);
            foreach (NWN2ScriptVariable v in variables)
                lines.Add(v.Name + " = " + (v.VariableType == NWN2ScriptVariableType.Int ? v.ValueInt.ToString() : v.ValueString));
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Rebuilds a plug-in's SandBar menu as WinForms items, recursing into submenus; only leaf
        /// items get a Click handler, which forwards to PerformActivate so the plug-in's own
        /// Activate handlers run.
        /// </summary>
        public static ToolStripMenuItem MenuOf(MenuButtonItem item)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(item.Text);
            foreach (MenuButtonItem sub in item.Items)
                menu.DropDownItems.Add(MenuOf(sub));
            if (item.Items.Count == 0)
                menu.Click += delegate { item.PerformActivate(); };
            return menu;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ToolsetHost.exe MODULE_FOLDER");
                // Exit ends the process here, so args[0] below is read only when it was given.
                Environment.Exit(2);
            }
            NWN2ToolsetMainForm main = OpenModule(args[0]);
            // OpenModule adds exactly one area, so index 0 is that sample area.
            NWN2GameArea area = main.Module.Areas[0];
            main.Text = "Toolset - " + main.Module.Name;
            main.Size = new System.Drawing.Size(700, 720);

            MenuStrip menuBar = new MenuStrip();
            ToolStripMenuItem areaMenu = new ToolStripMenuItem("Area");
            areaMenu.DropDownItems.Add("Open " + area.Name, null, delegate { main.ShowResource(area); });
            areaMenu.DropDownItems.Add("Close " + area.Name, null, delegate { main.CloseViewer(main.GetViewerForResource(area), false); });
            ToolStripMenuItem pluginsMenu = new ToolStripMenuItem("Plugins");
            menuBar.Items.Add(areaMenu);
            menuBar.Items.Add(pluginsMenu);

            // MultiExtended lets several instances be picked at once, and all of them go to the
            // area viewer's selection.
            ListBox instances = new ListBox { Dock = DockStyle.Left, Width = 300, SelectionMode = SelectionMode.MultiExtended };
            instances.Items.AddRange(area.Instances.Cast<object>().ToArray());
            instances.SelectedIndexChanged += delegate
            {
                // The selection reaches the viewer only while an area viewer is active; after the
                // area is closed from the Area menu, picks in this list change only the text
                // panel.
                NWN2AreaViewer open = main.GetActiveViewer() as NWN2AreaViewer;
                if (open != null)
                    open.SelectedInstances = instances.SelectedItems.Cast<INWN2Instance>().ToArray();
            };
            ListBox blueprints = new ListBox { Dock = DockStyle.Fill };
            blueprints.Items.AddRange(main.Module.Items.Cast<object>().ToArray());
            // Picked blueprints are copied into the main form's BlueprintView.Selection, replacing
            // its previous selection each time.
            blueprints.SelectedIndexChanged += delegate { main.BlueprintView.Selection = blueprints.SelectedItems.Cast<INWN2Blueprint>().ToArray(); };
            TextBox properties = new TextBox { Dock = DockStyle.Bottom, Height = 300, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            // shown is captured by the handlers below and holds the object whose text is
            // displayed; it starts as the area so the panel has content on first activation.
            object shown = area;
            // Each list has two SelectedIndexChanged handlers; this later one updates the text
            // panel after the viewer selection above.
            instances.SelectedIndexChanged += delegate { shown = instances.SelectedItem; properties.Text = Describe(shown); };
            blueprints.SelectedIndexChanged += delegate { shown = blueprints.SelectedItem; properties.Text = Describe(shown); };
            // Refreshing on Activated redraws the text after another window, such as a plug-in
            // form, had focus, so changes made there to the shown object appear.
            main.Activated += delegate { properties.Text = Describe(shown); };
            // Docked controls are laid out from the last added to the first, so the menu bar takes
            // the top, the instance list the left, the text panel the bottom, and the blueprint
            // list fills what remains.
            main.Controls.Add(blueprints);
            main.Controls.Add(properties);
            main.Controls.Add(instances);
            main.Controls.Add(menuBar);
            main.MainMenuStrip = menuBar;

            // Plug-ins come from the executable's own folder.
            foreach (INWN2Plugin plugin in LoadPlugins(AppDomain.CurrentDomain.BaseDirectory, new Host()))
                pluginsMenu.DropDownItems.Add(MenuOf(plugin.PluginMenuItem));
            // Run blocks until the main window closes.
            Application.Run(main);
        }
    }
}
