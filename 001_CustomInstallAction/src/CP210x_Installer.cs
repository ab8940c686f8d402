/*
 * Runs after installation commits: it climbs the SOURCEDIR path one folder at a time until it
 * finds a "CP210x Driver" subfolder, then launches the x64 or x86 driver installer from it. The
 * 64-bit choice comes from the pointer size and from a runtime IsWow64Process probe through
 * kernel32.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CustomInstallAction
{
    [RunInstaller(true)]
    public class CP210x_Installer : Installer
    {
        private IContainer components;

        [DllImport("kernel32", EntryPoint = "GetModuleHandle")]
        public static extern IntPtr GetModuleHandle(string lpModuleName);

        [DllImport("kernel32", EntryPoint = "GetProcAddress")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        [DllImport("kernel32", EntryPoint = "GetCurrentProcess")]
        public static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32", EntryPoint = "IsWow64Process")]
        public static extern int IsWow64Process(IntPtr hProcess, ref int Wow64Process);
        public CP210x_Installer()
        {
            InitializeComponent();
        }

        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);

            string sPath = "";
            // Prefixes grow one segment at a time, so "C:\a\b" tries "C:\", then "C:\a\", then
            // "C:\a\b\", and the shallowest folder holding the driver directory wins.
            string[] mArray = Context.Parameters["SOURCEDIR"].Split('\\');

            bool found = false;
            for (int i = 0; i < mArray.Length; i++)
            {
                sPath += mArray[i] + "\\";

                if (Directory.Exists(sPath + "CP210x Driver\\"))
                {
                    found = true;
                    break;
                }
            }

            // With no match nothing is launched and no error is raised.
            if (found == true)
            {
                // A 64-bit process runs only on 64-bit Windows, where IsWow64Process gives 0; a
                // 32-bit one is on 64-bit Windows when IsWow64 is exactly 1 (0 and -1 mean x86).
                if (IntPtr.Size == 8 || IsWow64() == 1) //Win64
                {
                    // Process.Start returns without waiting for the driver installer to finish.
                    Process.Start(sPath + "CP210x Driver\\CP210xVCPInstaller_x64.exe");
                }
                else // Win32
                {
                    Process.Start(sPath + "CP210x Driver\\CP210xVCPInstaller_x86.exe");
                }
            }
        }

        public int IsWow64()
        {
            int retVal = -1;
            // The export is looked up first so that IsWow64Process is only called where kernel32
            // provides it. A missing export leaves -1, and a failed call resets to -1.
            IntPtr ptr = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

            if (ptr != IntPtr.Zero && IsWow64Process(GetCurrentProcess(), ref retVal) == 0)
            {
                retVal = -1;
            }
            return retVal;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
