/*
 * Runs a start-up dialog that lists one language for each .slang file found in frm_main.appPath,
 * shows a liability notice in the chosen language, and keeps a show-on-start flag. On Load it
 * reads up to eight lines of kst3.ini from frm_main.iniPath into string fields, or uses fallback
 * values if the read fails. It maps the eighth line to frm_main.dim_E and calls act to select the
 * stored language and checkbox state. Picking a language changes only the l2 code and the texts on
 * screen. act copies l2 into frm_main.sprache, and the Start button calls act again, writes all
 * eight lines back in the order they were read, and closes the form.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;


namespace KST3
{
	/// <summary>
	/// Modal-style form with no state of its own beyond the ini fields. It talks to the rest of the
	/// program only through frm_main.appPath, frm_main.iniPath, frm_main.sprache and
	/// frm_main.dim_E.
	/// </summary>
	public class frm_splash : System.Windows.Forms.Form
	{

		#region Komponenten

        private System.Windows.Forms.Button button1;
		/// <summary>
		/// Large label that receives the notice text from haftung. It keeps its designer text until
		/// a language is selected in comboBox1.
		/// </summary>
		private System.Windows.Forms.Label Hinweis;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Holds the short language codes added in frm_splash_Load, such as "de" or "uk". A
		/// selection, whether made by the user or by act, runs comboBox1_SelectedIndexChanged.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBox1;
		/// <summary>
		/// Mirrors l3: checked corresponds to any value other than "00", unchecked to "00".
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ImageList imageList3;
		/// <summary>
		/// Designer container. It owns imageList3, so Dispose releases it through this field.
		/// </summary>
		private System.ComponentModel.IContainer components;


		#endregion


		#region Variablen deklarieren


		/// <summary>
		/// First ini line. It is read and written back unchanged; a read failure gives it "01".
		/// </summary>
		private string l1 ;
		/// <summary>
		/// Second ini line: a two-digit language code, where the number matches the spNN part of a
		/// .slang file name. For example "02" pairs with sp02_uk.slang and the list entry "uk". act
		/// converts it to frm_main.sprache.
		/// </summary>
		private string l2 ;
		/// <summary>
		/// Third ini line: "00" means the checkbox is unchecked. Any other value, including null
		/// from a short file, shows it checked.
		/// </summary>
		private string l3 ;


		/// <summary>
		/// Lines four to six are carried through untouched from read to write. A read failure sets
		/// each of them to "-/-".
		/// </summary>
		private string oc1 ;
		private string oc2 ;
		private string oc3 ;


		/// <summary>
		/// Receives the full file text built in button1_Click just before it is written.
		/// </summary>
		private string lines  = " ";
		/// <summary>
		/// Optional seventh line, passed through unchanged. It defaults to "1" when the file ends
		/// before it or the read fails.
		/// </summary>
		private string dummy = "1";
		/// <summary>
		/// Optional eighth line. Only "1" to "4" are mapped onto frm_main.dim_E. It defaults to "1"
		/// when absent.
		/// </summary>
		private string dim_EU_USA = "1";


		/// <summary>
		/// Notice text chosen in comboBox1_SelectedIndexChanged and copied into Hinweis.
		/// </summary>
		private string haftung =  " -/- ";
		/// <summary>
		/// Checkbox caption in the selected language, copied into checkBox1 together with haftung.
		/// </summary>
		private string checktext = " ";

		#endregion
		

			/// <summary>
			/// Only builds the controls. Reading the ini file and filling the list happen in
			/// frm_splash_Load, once the form loads.
			/// </summary>
			public frm_splash()
			{
				//
				// Erforderlich für die Windows Form-Designerunterstützung
				//
				InitializeComponent();
			}


			#region Windows-Designercode


			/// <summary>
			/// Disposes the designer container only on an explicit dispose, not from finalization,
			/// then lets the base Form release its own handle.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing)
					if (components != null)
						components.Dispose();

				base.Dispose(disposing);
			}
			
			/// <summary>
			/// Designer-generated layout. The anchors keep the Start button at the bottom right and
			/// the list and checkbox at the bottom left, while Hinweis stretches with the form.
			/// Images come from the form's resource file. The checkbox starts checked, and the Load
			/// handler is attached here, so frm_splash_Load runs before the form first appears.
			/// </summary>
			private void InitializeComponent()
			{
				components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_splash));
                this.button1 = new System.Windows.Forms.Button();
                this.Hinweis = new System.Windows.Forms.Label();
                this.pictureBox1 = new System.Windows.Forms.PictureBox();
                this.comboBox1 = new System.Windows.Forms.ComboBox();
                this.imageList3 = new System.Windows.Forms.ImageList(this.components);
                this.checkBox1 = new System.Windows.Forms.CheckBox();
                ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
                this.SuspendLayout();
                // 
                // button1
                // 
                this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.button1.BackColor = System.Drawing.Color.WhiteSmoke;
                this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
                this.button1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
                this.button1.Location = new System.Drawing.Point(544, 523);
                this.button1.Name = "button1";
                this.button1.Size = new System.Drawing.Size(88, 32);
                this.button1.TabIndex = 0;
                this.button1.Text = "Start !";
                this.button1.UseVisualStyleBackColor = false;
                this.button1.Click += new System.EventHandler(this.button1_Click);
                // 
                // Hinweis
                // 
                this.Hinweis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.Hinweis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
                this.Hinweis.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.Hinweis.ForeColor = System.Drawing.SystemColors.ControlText;
                this.Hinweis.Location = new System.Drawing.Point(16, 165);
                this.Hinweis.Name = "Hinweis";
                this.Hinweis.Size = new System.Drawing.Size(608, 355);
                this.Hinweis.TabIndex = 1;
                this.Hinweis.Text = "label1";
                // 
                // pictureBox1
                // 
                this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.pictureBox1.BackColor = System.Drawing.Color.White;
                this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
                this.pictureBox1.Location = new System.Drawing.Point(0, 50);
                this.pictureBox1.Name = "pictureBox1";
                this.pictureBox1.Size = new System.Drawing.Size(648, 88);
                this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
                this.pictureBox1.TabIndex = 2;
                this.pictureBox1.TabStop = false;
                // 
                // comboBox1
                // 
                this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                this.comboBox1.BackColor = System.Drawing.Color.WhiteSmoke;
                this.comboBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.comboBox1.ForeColor = System.Drawing.SystemColors.ControlText;
                this.comboBox1.Location = new System.Drawing.Point(16, 527);
                this.comboBox1.Name = "comboBox1";
                this.comboBox1.Size = new System.Drawing.Size(96, 24);
                this.comboBox1.TabIndex = 3;
                this.comboBox1.Text = "comboBox1";
                this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
                // 
                // imageList3
                // 
                this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
                this.imageList3.TransparentColor = System.Drawing.Color.GhostWhite;
                this.imageList3.Images.SetKeyName(0, "Ixlavio_D_300px_RGB_ohne_kl.bmp");
                this.imageList3.Images.SetKeyName(1, "Ixlavio_D_300px_RGB_ohne_kl.bmp");
                this.imageList3.Images.SetKeyName(2, "Ixlavio_D_300px_RGB_ohne_kl.bmp");
                this.imageList3.Images.SetKeyName(3, "Ixlavio_D_300px_RGB_ohne_kl.bmp");
                this.imageList3.Images.SetKeyName(4, "Ixlavio_D_300px_RGB_ohne_kl.bmp");
                this.imageList3.Images.SetKeyName(5, "Ixlavio_D_300px_RGB_ohne_kl.bmp");
                this.imageList3.Images.SetKeyName(6, "Ixlavio_D_300px_RGB_ohne_kl.bmp");
                this.imageList3.Images.SetKeyName(7, "Ixlavio_D_300px_RGB_ohne_kl.bmp");
                // 
                // checkBox1
                // 
                this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                this.checkBox1.Checked = true;
                this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
                this.checkBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.checkBox1.Location = new System.Drawing.Point(118, 527);
                this.checkBox1.Name = "checkBox1";
                this.checkBox1.Size = new System.Drawing.Size(420, 28);
                this.checkBox1.TabIndex = 5;
                this.checkBox1.Text = "Hinweis beim Start anzeigen .";
                this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
                // 
                // frm_splash
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
                this.ClientSize = new System.Drawing.Size(644, 562);
                this.Controls.Add(this.checkBox1);
                this.Controls.Add(this.comboBox1);
                this.Controls.Add(this.pictureBox1);
                this.Controls.Add(this.Hinweis);
                this.Controls.Add(this.button1);
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "frm_splash";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Text = "Garmelix";
                this.Load += new System.EventHandler(this.frm_splash_Load);
                ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
                this.ResumeLayout(false);

            }

			#endregion
		

			/// <summary>
			/// Fills the language list first, because act can only select items already in
			/// comboBox1. It then reads the ini fields and finally calls act to apply them.
			/// </summary>
			private void frm_splash_Load(object sender, System.EventArgs e)
			{

			    // A language appears only if its .slang file exists, and the order of these checks
			    // is the order of the list. The two-digit number in each file name is the l2 code
			    // that the switch and act use for that entry.
			    if(File.Exists(frm_main.appPath + "\\sp01_de.slang"))comboBox1.Items.Add("de");

			    if(File.Exists(frm_main.appPath + "\\sp02_uk.slang"))comboBox1.Items.Add("uk");
		
			    if(File.Exists(frm_main.appPath + "\\sp03_fr.slang"))comboBox1.Items.Add("fr");
		
			    if(File.Exists(frm_main.appPath + "\\sp04_it.slang"))comboBox1.Items.Add("it");
		
			    if(File.Exists(frm_main.appPath + "\\sp05_pl.slang"))comboBox1.Items.Add("pl");
		
			    if(File.Exists(frm_main.appPath + "\\sp06_si.slang"))comboBox1.Items.Add("si");
		
			    if(File.Exists(frm_main.appPath + "\\sp07_cz.slang"))comboBox1.Items.Add("cz");
		
			    if(File.Exists(frm_main.appPath + "\\sp08_ru.slang"))comboBox1.Items.Add("ru");
		
			    if(File.Exists(frm_main.appPath + "\\sp09_hr.slang"))comboBox1.Items.Add("hr");
		
			    if(File.Exists(frm_main.appPath + "\\sp10_rs.slang"))comboBox1.Items.Add("rs");
		
			    if(File.Exists(frm_main.appPath + "\\sp11_nl.slang"))comboBox1.Items.Add("nl");
		
			    if(File.Exists(frm_main.appPath + "\\sp12_hu.slang"))comboBox1.Items.Add("hu");
		
			    if(File.Exists(frm_main.appPath + "\\sp13_se.slang"))comboBox1.Items.Add("se");
		
			    if(File.Exists(frm_main.appPath + "\\sp14_fi.slang"))comboBox1.Items.Add("fi");
		
			    if(File.Exists(frm_main.appPath + "\\sp15_tr.slang"))comboBox1.Items.Add("tr");
		
			    // The codes jump from 15 to 17 and then to 19; no file is checked for 16 or 18.
			    if(File.Exists(frm_main.appPath + "\\sp17_be.slang"))comboBox1.Items.Add("be");
		
			    if(File.Exists(frm_main.appPath + "\\sp19_da.slang"))comboBox1.Items.Add("da");
		


			    // Any exception while opening or reading the file lands in the catch block, for
			    // example a missing file or folder. The catch then overwrites all eight fields,
			    // including any read before the failure.
			    try
			    {

				    // Same path that button1_Click writes, so the next start reads what Start
				    // saved.
				    using (StreamReader sr = new StreamReader(frm_main.iniPath  + "\\kst3.ini"))
						    {
						    // ReadLine returns null past the end of the file rather than throwing.
						    // A file with fewer than six lines therefore leaves the remaining
						    // fields null without reaching the catch block. For example, a
						    // two-line file leaves l3 null, which act shows as checked.
						    l1  = sr.ReadLine();
						    // If l2 ends up null, no list item is selected and Convert.ToInt16 in
						    // act turns it into 0 for frm_main.sprache.
						    l2  = sr.ReadLine();
						    l3  = sr.ReadLine();

						    oc1 = sr.ReadLine();
						    oc2 = sr.ReadLine();
						    oc3 = sr.ReadLine();

						    // Lines seven and eight are optional, so a six-line file still loads
						    // and both get "1". With exactly seven lines, dummy is read and
						    // dim_EU_USA falls back to "1".
						    if(sr.EndOfStream == false)
								    {
								    dummy = sr.ReadLine();
								    }
								    else
								    {
								    dummy = "1";
								    }



						    if(sr.EndOfStream == false)
								    {
								    dim_EU_USA = sr.ReadLine();
								    }
								    else
								    {
								    dim_EU_USA = "1";
								    }




						    sr.Close();
						    }
			    }




			    catch
			    {
			    // Fallback used whenever the file cannot be read: language "01", show-on-start
			    // "01", and "-/-" for the three carried lines.
			    l1  = "01";
			    l2  = "01";
			    l3  = "01";
			    oc1 = "-/-";
			    oc2 = "-/-";
			    oc3 = "-/-";
			    dummy = "1";
			    dim_EU_USA = "1";
			    }




			    // Only the exact strings "1" to "4" change frm_main.dim_E. Any other value, such
			    // as "5" or null, leaves frm_main.dim_E as it was but is still written back
			    // unchanged on Start.
			    if(dim_EU_USA == "1") {frm_main.dim_E = 1;}
			    if(dim_EU_USA == "2") {frm_main.dim_E = 2;}
			    if(dim_EU_USA == "3") {frm_main.dim_E = 3;}
			    if(dim_EU_USA == "4") {frm_main.dim_E = 4;}



			    // Must run after the fields are set, because act reads l2 and l3. Its list
			    // selection also fills Hinweis and the checkbox caption for the first time.
			    act();

		
			}

        /// <summary>
        /// Saves the current choices to kst3.ini and closes the dialog.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // A language picked in the list only changes l2. This call copies that choice into
            // frm_main.sprache, and because the list already shows the item for l2, reselecting it
            // raises no event.
            act();


            // Normalises l3 from the box itself. For example, a file value "xy" with the box left
            // checked never triggers checkBox1_CheckedChanged, so l3 would stay "xy" without this
            // line; here it becomes "01".
            if (checkBox1.Checked) { l3 = "01"; } else { l3 = "00"; }

            // The order must match the reads in frm_splash_Load. For example
            // "01","02","00","-/-","-/-","-/-","1","1" gives eight CRLF-separated lines, and null
            // fields from a short file become empty lines, because concatenating null yields "".
            lines = l1 + "\r\n" + l2 + "\r\n"+ l3 + "\r\n"+ oc1 + "\r\n"+ oc2 + "\r\n"+ oc3 + "\r\n"+ dummy + "\r\n"+ dim_EU_USA;

            // A failed write is swallowed. The form still closes, and frm_main.sprache keeps the
            // value act set above.
            try {
                using (StreamWriter sw = new StreamWriter(frm_main.iniPath + "\\kst3.ini"))
                {
                    // WriteLine adds one more line break after the eighth value. Load reads at
                    // most eight lines, so this adds no extra value.
                    sw.WriteLine(lines);
                    sw.Close();
                }
                
            }
            catch
            {
            }

            // Closing the window any other way skips this handler, so nothing is written.
            // frm_main.sprache then keeps the value from the last act call.
            Close();
        }

			/// <summary>
			/// Runs both for user picks and when act sets SelectedItem. It sets l2 to the chosen
			/// language's code and switches the notice and checkbox caption to that language; it
			/// does not touch frm_main.sprache.
			/// </summary>
			private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
			{

				// Resetting first means a language whose .slang file has vanished since Load falls
				// back to code "01" while still showing its own notice. For example, picking "fr"
				// without sp03_fr.slang gives l2 "01" and French text in Hinweis.
				l2 = "01";

				// The items are the short codes added in frm_splash_Load, so the string comparison
				// works on those codes.
				switch(comboBox1.SelectedItem.ToString())
				{
				// For "de" both outcomes leave l2 at "01", because of the reset above.
				case "de": if(File.Exists(frm_main.appPath + "\\sp01_de.slang"))l2 = "01";
					haftung =  "Wir weisen darauf hin, daß es nach dem Stand der Technik nicht möglich ist, Computersoftware so zu erstellen, daß sie in allen Kombinationen und Anwendungen fehlerfrei arbeitet. Wir übernehmen daher keinerlei Haftung für Richtigkeit und Vollständigkeit der mit der Garmelix-Software berechneten Bemessungen und Ergebnisse, d.h. Sie bleiben als Anwender und Nutzer für die Fehlerfreiheit der mittels dieser Software berechneten Ergebnisse allein verantwortlich!\nWir empfehlen, die Garmelix-Software, wie jede andere Software, vor dem tatsächlichen Einsatz umfassend in einer nicht kritischen Umgebung im Echtbetrieb zu testen, weisen aber ausdrücklich darauf hin, dass Sie in jedem Fall gehalten bleiben, die Eingabewerte und die Bemessungsergebnisse zu kontrollieren und anhand aktueller Unterlagen (Normen, Zulassungen, Produktbeschreibungen) auf Fehlerfreiheit zu prüfen.";
					checktext = "Hinweis beim Start anzeigen."; break;
				case "uk": if(File.Exists(frm_main.appPath + "\\sp02_uk.slang"))l2 = "02";  
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "fr": if(File.Exists(frm_main.appPath + "\\sp03_fr.slang"))l2 = "03";
					haftung =  "Avis aux utilisateurs des produits Garmelix :La technologie informatique n’est pas encore capable de produire des logiciels infaillibles dans tous leurs modes d’application et formes de combinaisons. Par conséquent, nous ne garantissons ni l’exactitude, ni l’intégralité des dimensionnements et évaluations obtenus au moyen de ces logiciels.  La responsabilité de leurs seuls usagers est engagée en la matière. De même que pour tout autre produit informatique, il est conseillé de tester à fond ce logiciel dans un environnement neutre avant de l’appliquer à son usage prévu. Ce faisant, la responsabilité vous incombe de saisir les chiffres corrects et de contrôler l’exactitude des dimensionnements obtenus, de même que leur conformité aux normes, aux règlements et aux cahiers techniques servant de références.";
					checktext = "Afficher les remarques lors du démarrage."; break;
				case "it": if(File.Exists(frm_main.appPath + "\\sp04_it.slang"))l2 = "04";
					haftung =  "Facciamo presente che l’attuale stato della tecnica non acconsente di elaborare dei programmi applicativi per computer che lavorano senza errori in tutte le possibili combinazione e impieghi. Non ci assumiamo quindi alcuna responsabilità in merito alla completezza ed esattezza delle elaborazioni e dei i calcoli eseguiti con i programmi Garmelix. Questo vuol dire che la responsabilità per quanto concerne eventuali errori da attribuire ai risultati elaborati a mezzo di questa programma sono esclusivamente dell’utente. Consigliamo di testare i programmi Garmelix, come d’altra parte ogni altro programma, prima di usarli effettivamente, in circostanze critiche e realistiche, e ribadiamo comunque in modo esplicito l’invito all’utilizzatore di controllare sia i valori inseriti come anche i risultati ottenuti, confrontandoli con della documentazione aggiornata (normative, approvazioni, descrizioni dei prodotti).";
					checktext = "Non indicare più questa finestra."; break;
				case "pl": if(File.Exists(frm_main.appPath + "\\sp05_pl.slang"))l2 = "05";
					haftung =  "Jak wiadomo, możliwości techniczne komputerów i systemów operacyjnych nie gwarantują całkowicie wolnej od błędów pracy programów użytkowych. Nie ponosimy żadnej odpowiedzialności za poprawność obliczeń, wymiarowania i wyników, Jako uzytkownicy programu bierzecie Państwo na siebie pełną odpowiedzialność za wyniki obliczeń przeprowadzonych przy pomocy niniejszych programów. Zalecamy, aby programy Garmelix tak jak każde inne oprogramowanie były pomocne przy pracach projektowych, podkreślając przy tym wyraźnie o konieczności kontrolowania zarówno wprowadzanych danych jak i otrzymanych wyników w aspekcie aktualnie obowiązujących przepisów,norm, wytycznych.";
					checktext = "Pokaż dialog przy starcie."; break;
				// si, hr, rs, nl, hu, se, fi, tr and da all receive the same English notice and
				// English caption; ru below has its own notice but the English caption.
				case "si": if(File.Exists(frm_main.appPath + "\\sp06_si.slang"))l2 = "06";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "cz": if(File.Exists(frm_main.appPath + "\\sp07_cz.slang"))l2 = "07";
					haftung =  "Odpovědnost:Tento návrhový software je produktem společnosti Garmelix Bauteile GmbH, Baden-Baden. \tUpozorňujeme na to, že současná úroveň techniky není schopna zaručit zcela bezchybnou funkci počítačového softwaru ve všech kombinacích a aplikacích.Z toho důvodu neručíme za správnost a úplnost návrhů a výpočtů, které byly provedeny pomocí softwaru Garmelix, což znamená, že Vy jako uživatel nesete jako jediný plnou zodpovědnost za správnost výsledků vypočítaných tímto programem! Před použitím softwaru Garmelix v praxi doporučujeme (stejně jako u všech ostatních programů) jeho důkladné otestování (nejlépe na zkušebním počítači) za provozu v reálnem čase, přičemž ale důrazně poukazujeme na to, že Vaší povinností je v každém případě zadávané údaje kontrolovat a správnost výsledků ověřovat dle platných podkladů a předpisů (normy, atesty, popisy výrobků, technické informace).Dále neneseme zodpovědnost vůči podnikům a provozovatelům svobodných povolání za nepřímé či následné škody, zejména co se týče ušlého zisku. Výjimkou je pouze případ, dojde-li k těmto škodám následkem úmyslného jednání našich zaměstnanců, příp. následkem úmyslného jednání či hrubé nedbalosti našich zákonných zástupců nebo příslušných vedoucích prcovníků.";
					checktext = "Pokyn zobrazit při startu."; break;
				case "ru": if(File.Exists(frm_main.appPath + "\\sp08_ru.slang"))l2 = "08";
					haftung =  "Данная программа для расчета параметров является разработкой компании Lorroren Баутале ГмбХ, Германия. Обращаем Ваше внимание на то, что в сегодняшних условиях практически невозможно создать программное обеспечение, которое будет работать без ошибок и сбоев в любых комбинациях и средах. По этой причине мы не несем никакой ответственности за правильность и полноту результатов и рассчетов, полученных или произведенных при помощи данного программного обеспечения. Мы рекомендуем перед использованием программного обеспечения испытать его на пробных проектах. Ответственность за правильность заданных значений и конечный результат возлагается на пользователя. В случае необходимости рекомендуется обращаться к сотрудникам компании Lorroren Баутайле ГмбХ.";
					checktext = "Show this on start."; break;
				case "hr": if(File.Exists(frm_main.appPath + "\\sp09_hr.slang"))l2 = "09";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "rs": if(File.Exists(frm_main.appPath + "\\sp10_rs.slang"))l2 = "10";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "nl": if(File.Exists(frm_main.appPath + "\\sp11_nl.slang"))l2 = "11";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "hu": if(File.Exists(frm_main.appPath + "\\sp12_hu.slang"))l2 = "12";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "se": if(File.Exists(frm_main.appPath + "\\sp13_se.slang"))l2 = "13";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "fi": if(File.Exists(frm_main.appPath + "\\sp14_fi.slang"))l2 = "14";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "tr": if(File.Exists(frm_main.appPath + "\\sp15_tr.slang"))l2 = "15";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				case "be": if(File.Exists(frm_main.appPath + "\\sp17_be.slang"))l2 = "17";
					haftung =  "De Garmelix Software is een product van Garmelix Bauteile GmbH, Baden-Baden, Duitsland. Wij wijzen er op dat het met de huidige stand van de technologie niet mogelijk is computersoftware zodanig te ontwikkelen dat deze in alle omstandigheden en toepassingen foutvrij werkt. \nDaarom wijzen wij elke aansprakelijkheid af voor de juistheid en volledigheid van de resultaten bekomen door gebruik van de Garmelix Software, dit wil zeggen dat de gebruiker als enige verantwoordelijk is voor de juistheid en volledigheid van de berekeningen uitgevoerd met deze software. Zoals voor alle software geldt raden wij aan de Garmelix Software uitvoerig te testen in een realistische, niet-kritische omgeving vooraleer deze daadwerkelijk te gaan gebruiken. Wij wijzen er nadrukkelijk op dat u de ingevoerde gegevens en de berekeningsresultaten op hun juistheid en volledigheid dient te controleren aan de hand van de actuele technische documentatie (normen, certificaten, productbeschrijvingen, ...). Daarenboven wijzen wij elke aansprakelijkheid af voor indirecte of bijkomende schade aan bedrijven of ondernemingen, zowel professionelen als freelancers, in het bijzonder voor gederfde winsten, tenzij deze schade moedwillig werd veroorzaakt door individuele medewerkers of dat zij werd veroorzaakt door kwaadwillig of roekeloos handelen van onze wettelijke vertegenwoordigers of leidinggevend personeel.";
					checktext = "Toon deze waarschuwing bij het starten van de software."; break;
				case "da": if(File.Exists(frm_main.appPath + "\\sp19_da.slang"))l2 = "19";
					haftung =  "The Garmelix-Software is a product of Garmelix Bauteile GmbH, Baden-Baden, Germany. We point out, that with the state of technology it is not possible to develop computer software to run error-free in all combinations and applications.\nTherefore we disclaim any liability for correctness and completeness of results obtained with the Garmelix-Software, i.e. the user is solely responsible for the correctness of the calculated results using this software! Like with any other software we recommend extensively testing the Garmelix-Software before the actual usage in a non-critical setup/environment in real mode. We expressly point out that you are advised to check input data and result data to be free from error against current documents (standards, certificates, product descriptions). In addition we are not liable for indirect or consequential damages to enterprises, businesses, contractors and freelancers, in particular not for lost profit, unless those damages are caused on purpose by our individual employees or on purpose or recklessness by our responsible legal representatives or lead employees.";
					checktext = "Show this on start."; break;
				// Every code that frm_splash_Load adds has its own case, so this branch applies
				// only to any other item. It repeats the "de" settings.
				default: if(File.Exists(frm_main.appPath + "\\sp01_de.slang"))l2 = "01";
					haftung =  "Wir weisen darauf hin, daß es nach dem Stand der Technik nicht möglich ist, Computersoftware so zu erstellen, daß sie in allen Kombinationen und Anwendungen fehlerfrei arbeitet. Wir übernehmen daher keinerlei Haftung für Richtigkeit und Vollständigkeit der mit der Garmelix-Software berechneten Bemessungen und Ergebnisse, d.h. Sie bleiben als Anwender und Nutzer für die Fehlerfreiheit der mittels dieser Software berechneten Ergebnisse allein verantwortlich!\nWir empfehlen, die Garmelix-Software, wie jede andere Software, vor dem tatsächlichen Einsatz umfassend in einer nicht kritischen Umgebung im Echtbetrieb zu testen, weisen aber ausdrücklich darauf hin, dass Sie in jedem Fall gehalten bleiben, die Eingabewerte und die Bemessungsergebnisse zu kontrollieren und anhand aktueller Unterlagen (Normen, Zulassungen, Produktbeschreibungen) auf Fehlerfreiheit zu prüfen.";
					checktext = "Hinweis beim Start anzeigen."; break;
				}

				// The label and the caption are updated together, so the checkbox text always
				// follows the language of the notice.
				Hinweis.Text = haftung;
				checkBox1.Text = checktext;
			}

			/// <summary>
			/// Maps l2 back to a list item, publishes l2 as a number in frm_main.sprache, and sets
			/// the checkbox from l3. If the item for l2 is missing, the selection stays as it was,
			/// but the code is still published. For example, l2 "05" without sp05_pl.slang still
			/// sets frm_main.sprache to 5.
			/// </summary>
			private void act()
			{
			// Setting SelectedItem re-enters comboBox1_SelectedIndexChanged, which can rewrite l2
			// before Convert.ToInt16 below reads it. Setting the item it already holds raises no event.
			if (l2 == "01")
			{if (comboBox1.Items.Contains("de") == true) comboBox1.SelectedItem = "de";}
			if (l2 == "02")
			{if (comboBox1.Items.Contains("uk") == true) comboBox1.SelectedItem = "uk";}
			if (l2 == "03")
			{if (comboBox1.Items.Contains("fr") == true) comboBox1.SelectedItem = "fr";}
			if (l2 == "04")
			{if (comboBox1.Items.Contains("it") == true) comboBox1.SelectedItem = "it";}
			if (l2 == "05")
			{if (comboBox1.Items.Contains("pl") == true) comboBox1.SelectedItem = "pl";}
			if (l2 == "06")
			{if (comboBox1.Items.Contains("si") == true) comboBox1.SelectedItem = "si";}
			if (l2 == "07")
			{if (comboBox1.Items.Contains("cz") == true) comboBox1.SelectedItem = "cz";}
			if (l2 == "08")
			{if (comboBox1.Items.Contains("ru") == true) comboBox1.SelectedItem = "ru";}
			if (l2 == "09")
			{if (comboBox1.Items.Contains("hr") == true) comboBox1.SelectedItem = "hr";}
			if (l2 == "10")
			{if (comboBox1.Items.Contains("rs") == true) comboBox1.SelectedItem = "rs";}
			if (l2 == "11")
			{if (comboBox1.Items.Contains("nl") == true) comboBox1.SelectedItem = "nl";}
			if (l2 == "12")
			{if (comboBox1.Items.Contains("hu") == true) comboBox1.SelectedItem = "hu";}
            if (l2 == "13")
			{if (comboBox1.Items.Contains("se") == true) comboBox1.SelectedItem = "se";}
			if (l2 == "14")
			{if (comboBox1.Items.Contains("fi") == true) comboBox1.SelectedItem = "fi";}
			if (l2 == "15")
			{if (comboBox1.Items.Contains("tr") == true) comboBox1.SelectedItem = "tr";}
			// There is no branch for 16 or 18, so such a stored code selects nothing. It still
			// reaches frm_main.sprache below.
			if (l2 == "17")
			{if (comboBox1.Items.Contains("be") == true) comboBox1.SelectedItem = "be";}
            if (l2 == "19")
            { if (comboBox1.Items.Contains("da") == true) comboBox1.SelectedItem = "da"; }

			// Parses the two-digit code as a number, for example "09" becomes 9 and null becomes
			// 0. Text that is not a number makes Convert.ToInt16 throw a FormatException.
			frm_main.sprache = Convert.ToInt16(l2);

			// Setting Checked raises checkBox1_CheckedChanged only when the state actually
			// changes. Only then is l3 rewritten to "00" or "01".
			if (l3 == "00")
			{checkBox1.Checked = false;}
			else
			{checkBox1.Checked = true;}
			}

        /// <summary>
        /// Keeps l3 in step with the box, both for user clicks and for changes made in act.
        /// button1_Click then writes that value as the third line.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {


            if (checkBox1.Checked) { l3 = "01"; } else { l3 = "00"; }
        }

}
		}
