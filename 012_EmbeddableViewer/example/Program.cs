using System;
using System.Drawing;
using System.Windows.Forms;
using EmbeddableViewer;

namespace ViewerHostExample
{
    /// <summary>
    /// Hosts the viewer control the way a container does: a form holding the control, which loads the
    /// IFC model named on the command line, shows its product count and reports the control's
    /// selection events. Example: ViewerHostExample.exe model.ifc [image.bmp]
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ViewerHostExample model.ifc [image.bmp]");
                return 2;
            }
            var form = new Form { Text = "Viewer host", ClientSize = new Size(800, 600) };
            var viewer = new EmbeddableViewerControl { Dock = DockStyle.Fill };
            form.Controls.Add(viewer);
            viewer.AlterSelectionChangedEventHandling((s, e) => Console.WriteLine("selection: " + viewer.GetSelectedProducts().Length), true);
            form.Shown += (s, e) =>
            {
                viewer.LoadIfcDocument(args[0]);
                var products = viewer.GetAllProducts();
                Console.WriteLine($"{args[0]}: {products.Length} products");
                if (products.Length > 0)
                    viewer.SelectProducts(new[] { products[0] });
                if (args.Length > 1)
                    Console.WriteLine("image: " + viewer.SaveImage(args[1]));
                if (Environment.GetEnvironmentVariable("VIEWER_HOST_CLOSE") != null)
                    form.Close();
            };
            Application.Run(form);
            return 0;
        }
    }
}
