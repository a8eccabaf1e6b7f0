using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// WinForms unter Mono nutzt eine X11-Verbindung: Testklassen nacheinander, nicht parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: Tests.Test_aufraeumen]

namespace Tests
{
    static class Hilfen
    {
        // Ereignisse abarbeiten, bis die Bedingung gilt oder die Zeit um ist
        public static bool Warten(Func<bool> Bedingung, int ms = 5000)
        {
            DateTime Ende = DateTime.Now.AddMilliseconds(ms);
            while (!Bedingung())
            {
                if (DateTime.Now > Ende) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        // Feld der Klasse oder einer ihrer Basisklassen, auch privat
        public static object Feld(object o, string Name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        public static object Aufruf(object o, string Name, params object[] Args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, Args);
            }
            throw new MissingMethodException(Name);
        }

        // Zellen der Generation 0 mit der linken Maustaste setzen (Spalte, Zeile ab Pixel x0, y0); jede erst, wenn der
        // Arbeitsthread die Eingabe bereit hat, und danach warten, bis er sie übernommen hat
        public static void Zellen_eingeben(CL3D.COLOR_3D_LIFE c, int x0, int y0, params (int s, int z)[] Zellen)
        {
            var g = c.CL3DGlobals;
            foreach (var (s, z) in Zellen)
            {
                int vorher = Eingegeben(c);
                Xunit.Assert.True(Warten(() => g.Aktion == (int)CL3D.Aktionsmoeglichkeiten.Mauszeiger_belegen && !g.HzGenNull && !g.Ausgabezwang, 10000));
                Aufruf(c, "PanelOnMouseDown", c.BGlobals.FormPanel, new MouseEventArgs(MouseButtons.Left, 1, x0 + s * g.ZPGr + 1, y0 + z * g.ZPGr + 1, 0));
                Xunit.Assert.True(Warten(() => !g.LMTaste && Eingegeben(c) != vorher, 10000), $"Pause {c.BGlobals.Pause} LMTaste {g.LMTaste} Aktion {g.Aktion} HzG {g.HzGenNull} Az {g.Ausgabezwang} ZPGr {g.ZPGr} Np {g.MatrAusgNp} F {g.FensterGr} Zelle {s},{z} vorher {vorher} jetzt {Eingegeben(c)} Gen {g.Generation} Size {c.ClientSize}");
            }
        }

        // lebende Zellen der angezeigten Ebene, wie die Eingabe sie zählt
        public static int Eingegeben(CL3D.COLOR_3D_LIFE c)
        {
            var e = c.CLife3D;
            int n = 0;
            for (int z = e.LbZ; z >= e.EbZ; z--) n += e.ZproZ[e.AusgabeEbene - 1, z];
            return n;
        }

        // Farbe, die auf dem Bildschirm an diesem Punkt der Zeichenfläche steht
        public static System.Drawing.Color Bildschirmpunkt(Control Flaeche, int x, int y)
        {
            Application.DoEvents();
            using (var b = new System.Drawing.Bitmap(1, 1))
            {
                using (var gr = System.Drawing.Graphics.FromImage(b)) gr.CopyFromScreen(Flaeche.PointToScreen(new System.Drawing.Point(x, y)), System.Drawing.Point.Empty, new System.Drawing.Size(1, 1));
                return b.GetPixel(0, 0);
            }
        }

        // Führt Aktion aus, sobald ein modaler Dialog offen ist (aus einem Timer der Nachrichtenschleife), und wiederholt
        // sie, bis der Dialog, für den sie true gab, geschlossen ist (ein noch nicht fertig aufgebauter Dialog nimmt den
        // ersten Klick nicht immer an)
        public static void BeiDialog(Func<Form, bool> Aktion)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            Wartende.Add(t);
            Form Bearbeitet = null;
            Action Beenden = () => { t.Stop(); t.Dispose(); Wartende.Remove(t); };
            t.Tick += (s, e) =>
            {
                if (Bearbeitet != null && (Bearbeitet.IsDisposed || !Bearbeitet.Visible)) { Beenden(); return; }
                Form aktiv = Form.ActiveForm;
                foreach (Form f in Application.OpenForms)
                    if (f.Modal) aktiv = f;
                if (aktiv != null && aktiv.Modal && (Bearbeitet == null || aktiv == Bearbeitet) && Aktion(aktiv) && Bearbeitet == null)
                {
                    // ein Dialog kann gleich wieder erscheinen (der Druckdialog behält seine Form): die Aktion endet schon,
                    // wenn er sich schließt, nicht erst beim nächsten Takt
                    Bearbeitet = aktiv;
                    aktiv.VisibleChanged += (o, a) => { if (!aktiv.Visible) Beenden(); };
                }
            };
            t.Start();
        }

        // Aktionen, deren Dialog (noch) nicht kam: ein späterer Test darf sie nicht erben, sie schlössen seine Dialoge
        static readonly List<System.Windows.Forms.Timer> Wartende = new List<System.Windows.Forms.Timer>();

        // eigener Ordner eines Tests für seine Dateien, am Ende des Tests gelöscht: nichts bleibt für spätere Läufe liegen
        public static string Arbeitsordner(string Name)
        {
            string Ordner = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Name + "_" + Guid.NewGuid().ToString("N"))).FullName;
            Arbeitsordner_des_Tests.Add(Ordner);
            return Ordner;
        }

        static readonly List<string> Arbeitsordner_des_Tests = new List<string>();

        public static void Test_beenden()
        {
            foreach (var t in Wartende) { t.Stop(); t.Dispose(); }
            Wartende.Clear();
            foreach (string Ordner in Arbeitsordner_des_Tests)
                if (System.IO.Directory.Exists(Ordner)) System.IO.Directory.Delete(Ordner, true);
            Arbeitsordner_des_Tests.Clear();
        }
    }

    // nach jedem Test enden seine Dialogaktionen und seine Arbeitsordner verschwinden
    class Test_aufraeumen : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(MethodInfo Testmethode) => Hilfen.Test_beenden();
    }
}

namespace Tests
{
    static class Dateidialog
    {
        // Mono-Dateidialog: Dateinamen eintragen und "Save"/"Open" drücken. Mono verlangt dabei, dass der gezeigte
        // Ordner besteht (auf einer neuen Maschine zeigt er ~/Desktop, den es nicht gibt): der Dialog zeigt vorher einen
        // leeren Ordner (ohne Bilder, deren Vorschau das Schließen festfahren kann)
        public static bool Ausfuellen(Form f, string Pfad)
        {
            ComboBox Name = null; Button Knopf = null; Control Ansicht = null;
            foreach (Control c in f.Controls)
            {
                if (c.GetType() == typeof(ComboBox) && !c.Text.Contains("*")) Name = (ComboBox)c;
                if (c is Button && (c.Text == "Save" || c.Text == "Open")) Knopf = (Button)c;
                if (c.GetType().Name == "MWFFileView") Ansicht = c;
            }
            if (Name == null || Knopf == null || Ansicht == null) return false;
            Ansicht.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(Ansicht, new object[] { null, Hilfen.Arbeitsordner("dateidialog") });
            Name.Text = Pfad;
            Knopf.PerformClick();
            return true;
        }
    }
}

namespace Tests
{
    // Die Programme lesen ihre Daten neben der .exe (Application.StartupPath); im Testlauf ist das der Ordner des
    // Testhosts. Die Datenordner aus der Ausgabe der Tests werden dorthin kopiert.
    static class Programmordner
    {
        // bei jedem Test: die mitgelieferten Einstellungen unberührt, keine Dateien weiterer Fenster
        public static void Einrichten()
        {
            string Quelle = System.IO.Path.GetDirectoryName(new Uri(typeof(Programmordner).Assembly.CodeBase).LocalPath);     // ohne Schattenkopie
            System.IO.Directory.CreateDirectory(Application.StartupPath + "/Init_Daten");
            foreach (string Datei in System.IO.Directory.GetFiles(Application.StartupPath + "/Init_Daten", "*Daten?*.bin"))
                System.IO.File.Delete(Datei);
            foreach (string Ordner in new[] { "Init_Daten", "Rechnen", "Paletten_Grafikliste" })
                foreach (string Datei in System.IO.Directory.GetFiles(System.IO.Path.Combine(Quelle, Ordner), "*", System.IO.SearchOption.AllDirectories))
                {
                    string Ziel = Application.StartupPath + Datei.Substring(Quelle.Length);
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Ziel));
                    System.IO.File.Copy(Datei, Ziel, true);
                }
        }
    }
}
