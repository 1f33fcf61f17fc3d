/*
 * Entry point that hides the console window on Windows and passes its comma-separated first
 * argument to B2cLogin.TryToSignIn.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;


namespace VisionBrokerLogin;


class Program
{
    [DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

    private const int SW_HIDE = 0;
    private const int SW_SHOW = 5;


    static async Task Main(string[] args)
    {
        IntPtr hWnd = Process.GetCurrentProcess().MainWindowHandle;
        // user32 exists on Windows only; elsewhere there is no console window to hide.
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            ShowWindow(hWnd, SW_HIDE);

        // An argument p1,uri becomes [p1, uri], the partition key and then the SAS table URI; with
        // no arguments, args[0] throws.
        var commands = args[0].Split(',').ToList<string>();
        var doit = new B2cLogin();
        await doit.TryToSignIn(commands);
    }

   
}
