// Test helpers: the program's files shipped where the test host's code looks for them, and the main window
// made behind the licence gate. Form1's constructor runs the licence check, which shows its messages and ends
// the process without a licence (no licence file ships); the tests build the window the way the program
// does past that point: the Form base, then Form1's InitializeComponent, then the start-up steps a test needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;
using ZALVOTRA;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Bench
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static object main;

    // Mono's WinForms opens the display, closes it and opens it again. Xvfb resets when its last client leaves
    // and then may refuse the second opening; a connection held for the whole run keeps the server up.
    [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
    static Bench() { XOpenDisplay(IntPtr.Zero); }

    // The test host's StartupPath is the SDK's test host folder, not this one: the shipped files go there too.
    public static void ShipData()
    {
        var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", "Data");
        Copy(Path.Combine(data, "program"), Application.StartupPath);
        foreach (var entry in Directory.GetFileSystemEntries(Path.Combine(data, "beside")))
        {
            var target = Application.StartupPath + Path.GetFileName(entry);
            if (Directory.Exists(entry)) Copy(entry, target); else File.Copy(entry, target, true);
        }
        // The report database is named from |DataDirectory|, the program's folder: here the AppDomain's, this one
        File.Copy(Path.Combine(data, "program", "db_report.accdb"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db_report.accdb"), true);
    }

    static void Copy(string from, string to)
    {
        foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(to, file.Substring(from.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    public static Form1 Main
    {
        get
        {
            if (main == null)
            {
                ShipData();
                main = Create();
            }
            return (Form1)main;
        }
    }

    // Apart from the getter, so that Form1's static fields (the first use runs their initializers, which read
    // the shipped files) come to life only after ShipData.
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Form1 Create()
    {
        var form = (Form1)FormatterServices.GetUninitializedObject(typeof(Form1));
        typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
        Set(form, "BoardDecimalFormat", new NumberFormatInfo { NumberDecimalSeparator = "." });
        Call(form, "InitializeComponent");
        return form;
    }

    // Runs the action while a timer hands each modal window to answer (by default it closes it): a dialog
    // would otherwise block the test. Returns the windows seen.
    public static List<Form> WithDialogs(Action action, Action<Form> answer = null)
    {
        var seen = new List<Form>();
        var timer = new Timer { Interval = 150 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
            {
                seen.Add(f);
                if (answer != null) answer(f); else f.Close();
            }
        };
        timer.Start();
        try { action(); } finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }

    public static object Call(object target, string name, params object[] args)
    {
        var type = target as Type ?? target.GetType();
        try
        {
            return type.GetMethod(name, All).Invoke(target is Type ? null : target, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    public static T Get<T>(object target, string name)
    {
        var type = target as Type ?? target.GetType();
        var field = type.GetField(name, All);
        return (T)(field != null ? field.GetValue(target is Type ? null : target) : type.GetProperty(name, All).GetValue(target is Type ? null : target));
    }

    public static void Set(object target, string name, object value)
    {
        var type = target as Type ?? target.GetType();
        type.GetField(name, All).SetValue(target is Type ? null : target, value);
    }
}
