/*
 * Runs the main window built by ApexMDI.LoadUI and fills command UI elements with text and images
 * from the command resources. Menu items, toolstrip items and plain controls each get the parts
 * they can show. A per-thread flag is exposed as Translatable.
 */
using MiviVan;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Apex
{
    internal static class Program
    {
        /// <summary>
        /// ThreadStatic gives each thread its own copy, starting at false.
        /// </summary>
        [ThreadStatic]
        static bool translatable;

        public static bool Translatable
        {
            get
            {
                return translatable;
            }
            set
            {
                translatable = value;
            }
        }

        /// <summary>
        /// Windows Forms, clipboard and drag-and-drop use need a single-threaded apartment on the
        /// UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(ApexMDI.LoadUI());
        }

        /// <summary>
        /// Fills an item from the command resource for id; anything that is not a menu item,
        /// toolstrip item or control is left unchanged.
        /// </summary>
        internal static void TranslateCmd(Command id, object item)
        {
            if (item is DynaForm.MenuItem)
            {
                DynaForm.MenuItem menuItem = item as DynaForm.MenuItem;

                // Resource text is used only when the item has no parameters or its parameters are
                // an IfcStub list; any other parameters supply the text themselves.
                if (menuItem.commandParameters == null || menuItem.commandParameters is List<IfcStub>)
                {
                    Resource.Item res = Resource.GetCommand((int)id);
                    menuItem.Image = res.image;

                    // a bare number as text is shown together with the command
                    if (int.TryParse(res.text, out _))
                        menuItem.Text = string.Format("{0} {1}", res.text, id);
                    else
                        menuItem.Text = res.text;
                }
                else
                {
                    // The parameter object's ToString becomes the menu text, and no image is set.
                    menuItem.Text = menuItem.commandParameters.ToString();
                }
            }
            else if (item is ToolStripItem)
            {
                ToolStripItem toolItem = item as ToolStripItem;
                Resource.Item res = Resource.GetCommand((int)id);
                toolItem.Image = res.image;
                toolItem.Text = res.text;
            }
            else if (item is Control)
            {
                (item as Control).Text = Resource.GetCommand((int)id).text;
            }
        }

        /// <summary>
        /// Same as TranslateCmd but for command groups, without the menu-item case.
        /// </summary>
        internal static void TranslateCmdGroup(int id, object item)
        {
            if (item is ToolStripItem)
            {
                ToolStripItem toolItem = item as ToolStripItem;
                Resource.Item res = Resource.GetCommandGroup(id);
                toolItem.Image = res.image;
                toolItem.Text = res.text;
            }
            else if (item is Control)
            {
                (item as Control).Text = Resource.GetCommandGroup(id).text;
            }
        }
    }
}
