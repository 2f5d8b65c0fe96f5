using System;
using System.IO;
using System.Windows.Forms;


namespace KST3
{
	/// <summary>
	/// Hauptfenster von KST3. Beim Start zeigt es den Hinweis frm_splash, außer Zeile 3 der
	/// kst3.ini ist "00" (Häkchen "Hinweis beim Start anzeigen" nicht gesetzt).
	/// </summary>
	public class frm_main : System.Windows.Forms.Form
	{

		#region Variablen deklarieren

		/// <summary>
		/// appPath: Ordner der Sprachdateien, iniPath: Ordner der kst3.ini; beides ist der
		/// Programmordner.
		/// </summary>
		public static string appPath = Application.StartupPath;
		public static string iniPath = Application.StartupPath;

		/// <summary>
		/// sprache ist die Sprachnummer aus Zeile 2 der kst3.ini, dim_E die Einheiten aus Zeile 8.
		/// </summary>
		public static int sprache = 1;
		public static int dim_E = 1;

		#endregion


		public frm_main()
		{
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Name = "frm_main";
			this.Text = "KST3";
			this.Load += new System.EventHandler(this.frm_main_Load);
		}

		private void frm_main_Load(object sender, System.EventArgs e)
		{
			// Fehlt die Datei oder hat sie keine dritte Zeile, wird der Hinweis gezeigt.
			string l3 = null;
			try
			{
				l3 = File.ReadAllLines(iniPath + "\\kst3.ini")[2];
			}
			catch
			{
			}

			if (l3 != "00")
				using (frm_splash splash = new frm_splash())
					splash.ShowDialog();
		}

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new frm_main());
		}
	}
}
