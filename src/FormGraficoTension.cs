/*
 * Charts tension against elapsed time while the main form is logging. A 200 ms timer reads
 * FormPpal.instance.tension and stores every sample in dtDatos. It then refreshes dtGrafico, the
 * table bound to the chart. One row is appended per tick until the raw samples reach twice the
 * plot width in pixels; after that, dtGrafico is rebuilt each tick by keeping, from each run of
 * samples, the one that forms the largest triangle with its neighbours. Mouse handlers show a
 * value tooltip and reset zoom, and the buttons save a PNG and toggle point markers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using Microsoft.Win32;

namespace depthMonitorPC
{
    public class FormGraficoTension : Form
    {
        /// <summary>
        /// Elapsed time in seconds of the last sample; it advances 0.2 per sampled tick, so it
        /// counts ticks that added data rather than wall-clock time.
        /// </summary>
        double xValue;
        DataTable dt = new DataTable();
        int yValue = 500;
        string nombreArchivo = FormPpal.filePath + FormPpal.fileName;
        /// <summary>
        /// Every raw sample taken since the form opened, never trimmed; the downsampling in the
        /// timer reads all of it on each tick.
        /// </summary>
        DataTable dtDatos = new DataTable();
        /// <summary>
        /// Rows actually drawn: bound as the chart's DataSource in the constructor, then either
        /// appended to or rebuilt by the timer.
        /// </summary>
        DataTable dtGrafico = new DataTable();
        /// <summary>
        /// Exclusive upper bound of the first Y-axis band: when the scaled peak stays under it,
        /// gridlines fall every 100.
        /// </summary>
        const int maxIntervalo = 1000;
        /// <summary>
        /// Scratch points reused for each triple examined by the downsampling loop; their X and Y
        /// are overwritten in place.
        /// </summary>
        PuntoGrafico pAnterior = new PuntoGrafico(0, 0);
        PuntoGrafico pActual = new PuntoGrafico(0, 0);
        PuntoGrafico pSiguiente = new PuntoGrafico(0, 0);
        PuntoGrafico puntoAGraficar = new PuntoGrafico(0, 0);
        double areaEfectiva;
        double mayorAreaEfectiva;
        ToolTip tooltip = new ToolTip();
        /// <summary>
        /// Last mouse position handled by chartTension_MouseMove, null until the first move.
        /// </summary>
        Point? prevPosition = null;
        bool graficoActivo = true;
        bool markersON = false;
        static int contadorGraficos = 0;

        private System.ComponentModel.IContainer components = null;
        private Chart chartTension;
        private System.Windows.Forms.Timer tmr200ms;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnMarkers;

        /// <summary>
        /// Both tables get the same two double columns, time and tension, so rows can be copied
        /// from dtDatos into dtGrafico with ImportRow; drag-selection zoom is enabled on both axes
        /// and a right click undoes it.
        /// </summary>
        public FormGraficoTension()
        {
            InitializeComponent();
            this.WindowState = FormWindowState.Normal;
            this.FormClosing += FormGraficoTension_FormClosing;
            dtDatos.Columns.Add("time", typeof(double)); //Tiempo en segundos
            dtDatos.Columns.Add("tension", typeof(double));
            dtGrafico.Columns.Add("time", typeof(double)); //Tiempo en segundos // time
            dtGrafico.Columns.Add("tension", typeof(double)); //tension //fuerza
            chartTension.DataSource = dtGrafico; //EJE X = time | EJE Y = tension
            //Hago visible y seteo el chart
            chartTension.Series["Tension"].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            chartTension.Series["Tension"].BorderWidth = 4;
            chartTension.Series["Tension"].Color = Color.Red;
            chartTension.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            chartTension.ChartAreas[0].AxisY.ScaleView.Zoomable = true;
            chartTension.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            chartTension.ChartAreas[0].CursorX.AutoScroll = true;
            chartTension.ChartAreas[0].CursorY.AutoScroll = true;
            chartTension.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
            chartTension.AntiAliasing = AntiAliasingStyles.All;

        }

        /// <summary>
        /// Runs every 200 ms and samples only while logging. Once logging stops graficoActivo stays
        /// false, because nothing here sets it back, so the chart gets no further points; a new
        /// logging session opens its own chart.
        /// </summary>
        private void tmr200ms_Tick(object sender, EventArgs e)
        {
            //Current screen resolution
            var primaryScreenWidth = Screen.FromControl(this).Bounds.Width; //Primary width
            var primaryScreenHeight = Screen.FromControl(this).Bounds.Height; //Primary Height
            // The inner plot width is treated as a percentage of the chart width and truncated to
            // int, so iphX is a pixel count; 90 on an 800-pixel chart gives 720.
            var dm = (int) chartTension.ChartAreas[0].InnerPlotPosition.Width; //DecimalMargin
            var iph = chartTension.ChartAreas[0].InnerPlotPosition.Height;
            var iphX = dm * chartTension.Width / 100;

            int intervalo = 0;
            int divisiones = 0; //Divisiones del dt original
            int cantDatos = 0;

            //No grafica si no esta logging
            if (!FormPpal.instance.loggingPC || !graficoActivo)
            {
                graficoActivo = false;
                return;
            }

            // With a zero width the tick returns before xValue advances, so the tick records
            // neither a sample nor a time step.
            if (iphX == 0)
            {
                Console.WriteLine("Pantalla minimizada");
                return;
            }
            if (graficoActivo)
            {
                xValue += 0.2;
                yValue = FormPpal.instance.tension;
                dtDatos.Rows.Add(xValue, yValue);
                cantDatos = dtDatos.Rows.Count;
                divisiones = 0;
                // intervalo is how many raw samples fold into one drawn point, by integer division
                // against twice the pixel width; with iphX 720 it stays below 2 up to 2879 samples
                // and reaches 2 at 2880, about 576 s of logged data.
                intervalo = cantDatos / (iphX * 2);
            }
            //Aca compruebo si el dt es mayor al tamaño de la pantalla, para graficar en base al size de la prueba.
            if (intervalo >= 2)
            {
                dtGrafico.Rows.Clear();
                while (divisiones < cantDatos)
                {
                    // The first raw sample is kept as is, so the drawn line starts where the data
                    // does.
                    if (divisiones == 0)
                    {
                        dtGrafico.ImportRow(dtDatos.Rows[0]);
                    }
                    else if (divisiones >= cantDatos - intervalo)
                    {
                        dtGrafico.ImportRow(dtDatos.Rows[divisiones]);
                    }
                    else
                    {
                        // Buckets reaching here start at least intervalo rows in and end before
                        // the last row, so indexes divisiones + i - 1 and divisiones + i + 1 stay
                        // in range.
                        mayorAreaEfectiva = 0;
                        for (int i = 0; i < intervalo; i++)
                        {
                            pAnterior.X = dtDatos.Rows[divisiones + (i - 1)].Field<Double>(0); //Hace referencia a la 1era columna (time)
                            pAnterior.Y = dtDatos.Rows[divisiones + (i - 1)].Field<Double>(1); //Hace referencia a la 2da columna (tension)
                            pActual.X = dtDatos.Rows[divisiones + i].Field<Double>(0);
                            pActual.Y = dtDatos.Rows[divisiones + i].Field<Double>(1);
                            pSiguiente.X = dtDatos.Rows[divisiones + (i + 1)].Field<Double>(0);
                            pSiguiente.Y = dtDatos.Rows[divisiones + (i + 1)].Field<Double>(1);

                            areaEfectiva = calculateTriangleArea(pAnterior, pActual, pSiguiente);
                            // Starting from 0 with >= means every bucket picks some point, so
                            // puntoAGraficar never carries over from the previous bucket; on ties
                            // the later sample wins.
                            if (areaEfectiva >= mayorAreaEfectiva)
                            {
                                mayorAreaEfectiva = areaEfectiva;
                                // A new object is needed because pActual is overwritten on the
                                // next pass.
                                puntoAGraficar = new PuntoGrafico(pActual.X, pActual.Y);
                            }
                        }
                        //Cuando ya cumpla las iteraciones, inserto el mayor punto al dtGrafico.
                        dtGrafico.Rows.Add(puntoAGraficar.X, puntoAGraficar.Y);

                    }
                    divisiones = divisiones + intervalo;
                }
            }
            else
            {
                // xValue and yValue still hold the sample just added to dtDatos.
                dtGrafico.Rows.Add(xValue, yValue);
            }

            //Creo esta configuración de variables por encima de MaxValue del Set
            int maxValue = 0;
            chartTension.Series["Tension"].XValueMember = "time";
            chartTension.Series["Tension"].YValueMembers = "tension";
            //Hago esto para limpiar el formato de auto float de números muy grandes o pequeños
            chartTension.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "";

            //Asignar las configuraciones a los ChartArea para la linea Tension

            //Asigno los titulos a los ejes
            chartTension.ChartAreas["ChartArea1"].AxisX.Title = "Time [sec]";
            chartTension.ChartAreas["ChartArea1"].AxisY.Title = "Tension [Lbs]";
            chartTension.ChartAreas["ChartArea1"].AxisX.TitleFont = new Font("Trebuchet MS", 11, FontStyle.Bold);
            chartTension.ChartAreas["ChartArea1"].AxisY.TitleFont = new Font("Trebuchet MS", 11, FontStyle.Bold);
            chartTension.ChartAreas["ChartArea1"].AxisX.LineWidth = 2;
            chartTension.ChartAreas["ChartArea1"].AxisY.LineWidth = 2;
            chartTension.ChartAreas["ChartArea1"].AxisY.IsInterlaced = true; //Activa el zebrado del fondo del chart
            chartTension.ChartAreas["ChartArea1"].AxisY.Interval = 100; //Cantidad de datos por eje

            chartTension.ChartAreas["ChartArea1"].AxisY.LineDashStyle = ChartDashStyle.Solid;

            //If para controlar si es mayor a 20 segundos, que si lo es aumente los segundos del eje X
            //Este IF lo puse después del addrow
            maxValue = 0; //reseteo
            if (dt.Rows.Count > (chartTension.ChartAreas[0].AxisX.Maximum * 5))
            {
                chartTension.ChartAreas[0].AxisX.Maximum = chartTension.ChartAreas[0].AxisX.Maximum + 200;

                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    //En cada vuelta del FOR, me verifica si en la columna 1 (valor binario del convertidor) es mayor que el maxValue
                    int arrayLbs = System.Convert.ToInt32(dt.Rows[i][1]);
                    if (arrayLbs > maxValue)
                    {
                        maxValue = arrayLbs;
                        chartTension.ChartAreas[0].AxisY.Maximum = (int)((maxValue * 1.3) / 100) * 100;
                        chartTension.ChartAreas[0].AxisY.Interval = maxValue / 10;
                    }
                }
            }
            else
            {
                chartTension.ChartAreas[0].AxisX.Minimum = 0; //Cambie el segundo con el que inicia en 0.

                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    //En cada vuelta del FOR, me verifica si en la columna 1 (valor binario del convertidor) es mayor que el maxValue
                    int arrayLbs = System.Convert.ToInt32(dt.Rows[i][1]);
                    if (arrayLbs > maxValue)
                    {
                        maxValue = arrayLbs;
                        chartTension.ChartAreas[0].AxisY.Maximum = (int)((maxValue * 1.5) / 100) * 100;
                        chartTension.ChartAreas[0].AxisY.Interval = maxValue / 10;
                    }
                }
            }

            // dtGrafico holds at least one row here, since both branches above add one, so Compute
            // has a maximum to return. This band choice replaces any AxisY.Interval set earlier in
            // the tick; a peak of 1500 gives a limit of 1800 and gridlines every 200.
            maxValue = System.Convert.ToInt32(dtGrafico.Compute("max([Tension])", string.Empty));
            int limiteEjeY = (int)(maxValue * 1.2);
            if (limiteEjeY < maxIntervalo)
            {
                chartTension.ChartAreas[0].AxisY.Interval = 100;
            }
            else if (limiteEjeY < 2000)
            {
                chartTension.ChartAreas[0].AxisY.Interval = 200;
            }
            else if (limiteEjeY < 3000)
            {
                chartTension.ChartAreas[0].AxisY.Interval = 300;
            }
            else if (limiteEjeY < 4000)
            {
                chartTension.ChartAreas[0].AxisY.Interval = 400;
            }
            else if (limiteEjeY < 5000)
            {
                chartTension.ChartAreas[0].AxisY.Interval = 500;
            }
            else
            {
                chartTension.ChartAreas[0].AxisY.Interval = 600;
            }

        }//Aca termino el tick del timer!
        /// <summary>
        /// Left clicks are ignored; a right click resets the zoom on both axes.
        /// </summary>
        private void chartTension_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    break;
                case MouseButtons.Right:
                    Console.WriteLine("Click derecho sobre el grafico");
                    //Reset AxisX zoom
                    chartTension.ChartAreas[0].AxisX.ScaleView.ZoomReset();
                    //Reset AxisY zoom
                    chartTension.ChartAreas[0].AxisY.ScaleView.ZoomReset();
                    break;
            }
        }

        /// <summary>
        /// Half the absolute cross product of the vectors from pa to pb and from pa to pc, which is
        /// the triangle's area. For (0,0), (1,10), (2,0): (0-2)*(10-0) - (0-1)*(0-0) = -20, times
        /// 0.5 is -10, absolute 10. Three points on a line give 0, so flat stretches lose to peaks
        /// and dips.
        /// </summary>
        float calculateTriangleArea(PuntoGrafico pa, PuntoGrafico pb, PuntoGrafico pc)
        {
            return Math.Abs((float)(((pa.X - pc.X) * (pb.Y - pa.Y) - (pa.X - pb.X) * (pc.Y - pa.Y)) * 0.5));
        }

        private void chartTension_MouseMove(object sender, MouseEventArgs e)
        {
            Point mousePos = e.Location;
            // Repeated events at an unchanged position return early, so the tooltip is not removed
            // and shown again each time.
            if (prevPosition.HasValue && mousePos == prevPosition.Value)
            {
                return;
            }
            tooltip.RemoveAll();
            prevPosition = mousePos;
            var results = chartTension.HitTest(mousePos.X, mousePos.Y, false,
                                            ChartElementType.DataPoint);
            foreach (var result in results)
            {
                if (result.ChartElementType == ChartElementType.DataPoint)
                {
                    var prop = result.Object as DataPoint;
                    if (prop != null)
                    {
                        var pointXPixel = result.ChartArea.AxisX.ValueToPixelPosition(prop.XValue);
                        var pointYPixel = result.ChartArea.AxisY.ValueToPixelPosition(prop.YValues[0]);

                        // check if the cursor is really close to the point (2 pixels around)
                        if (Math.Abs(mousePos.X - pointXPixel) < 3 &&
                            Math.Abs(mousePos.Y - pointYPixel) < 3)
                        {
                            // The tooltip sits 15 pixels above the cursor, over the chart control.
                            tooltip.Show("X=" + prop.XValue +
                                        ", Y=" + prop.YValues[0], this.chartTension,
                                                mousePos.X, mousePos.Y - 15);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the chart as a PNG named after FormPpal.DTRnumber and the current minute. The
        /// folder is the Output value under the current user's registry key for this software
        /// version, or a folder under Documents when the key or value is absent. The folder is
        /// created when missing, and errors from creating it or saving are shown in a message box
        /// instead of being thrown.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string filePath = "";
            string registryPath = $@"SOFTWARE\Gartato Technologies\DepthMonitorPC V{FormPpal.SoftwareVersion}\Program Folders";

            // Obtener la fecha y hora actuales
            string fechaHoraActual = DateTime.Now.ToString("yyyy-MM-dd_HH-mm");

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
            {
                if (key != null)
                {
                    object outputValue = key.GetValue("Output");
                    if (outputValue != null)
                    {
                        filePath = outputValue.ToString();
                    }
                    else
                    {
                        filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Gartato Technologies", "DepthMonitor");
                    }
                }
                else
                {
                    filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Gartato Technologies", "DepthMonitor");
                }
            }
            // Combining with an empty string returns filePath unchanged.
            var carpeta = Path.Combine(filePath, "");

            try
            {
                //Comprueba y crea la ruta para la descarga
                if (!Directory.Exists(carpeta))
                {
                    Directory.CreateDirectory(carpeta);
                }
                chartTension.SaveImage(Path.Combine(carpeta, $"DTR{FormPpal.DTRnumber}_{fechaHoraActual}.png"), ChartImageFormat.Png);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al guardar el archivo: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Hiding sets MarkerSize to 0 and leaves the style as Cross, so only the size decides
        /// whether markers show.
        /// </summary>
        private void btnMarkers_Click(object sender, EventArgs e)
        {
            if (!markersON)
            {
                markersON = true;
                btnMarkers.Text = "Hide Markers";
                chartTension.Series["Tension"].MarkerSize = 15;
                chartTension.Series["Tension"].MarkerStyle = MarkerStyle.Cross;
            }
            else
            {
                markersON = false;
                btnMarkers.Text = "Show Markers";
                chartTension.Series["Tension"].MarkerSize = 0;
                chartTension.Series["Tension"].MarkerStyle = MarkerStyle.Cross;
            }
        }

        /// <summary>
        /// Answering No sets e.Cancel, which keeps the form open.
        /// </summary>
        private void FormGraficoTension_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to close the chart? You will not be able to open it again.", "Confirm Close", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// components holds tmr200ms, so disposing the form also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the chart area "ChartArea1" and the series "Tension" that the rest of the form
        /// looks up by name. It also enables tmr200ms at 200 ms, so sampling starts without any
        /// further call.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            this.chartTension = new Chart();
            this.tmr200ms = new System.Windows.Forms.Timer(this.components);
            this.btnSave = new System.Windows.Forms.Button();
            this.btnMarkers = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chartTension)).BeginInit();
            this.SuspendLayout();
            // 
            // chartTension
            // 
            chartArea1.Name = "ChartArea1";
            this.chartTension.ChartAreas.Add(chartArea1);
            this.chartTension.Dock = DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chartTension.Legends.Add(legend1);
            this.chartTension.Location = new Point(0, 0);
            this.chartTension.Name = "chartTension";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Tension";
            this.chartTension.Series.Add(series1);
            this.chartTension.Size = new Size(800, 450);
            this.chartTension.TabIndex = 0;
            this.chartTension.Text = "chart1";
            this.chartTension.MouseClick += new MouseEventHandler(this.chartTension_MouseClick);
            this.chartTension.MouseMove += new MouseEventHandler(this.chartTension_MouseMove);
            // 
            // tmr200ms
            // 
            this.tmr200ms.Enabled = true;
            this.tmr200ms.Interval = 200;
            this.tmr200ms.Tick += new EventHandler(this.tmr200ms_Tick);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnSave.Location = new Point(678, 369);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(87, 29);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnMarkers
            // 
            this.btnMarkers.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnMarkers.Location = new Point(678, 290);
            this.btnMarkers.Name = "btnMarkers";
            this.btnMarkers.Size = new Size(87, 59);
            this.btnMarkers.TabIndex = 2;
            this.btnMarkers.Text = "Show Markers";
            this.btnMarkers.UseVisualStyleBackColor = true;
            this.btnMarkers.Click += new EventHandler(this.btnMarkers_Click);
            // 
            // FormGraficoTension
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.btnMarkers);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.chartTension);
            this.MaximumSize = new Size(818, 497);
            this.Name = "FormGraficoTension";
            this.Text = "Tension Graph";
            ((System.ComponentModel.ISupportInitialize)(this.chartTension)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
