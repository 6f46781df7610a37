/*
 * Turns a list of DateTime positions and a matching list of TimeSpan durations into a PNG chart in
 * the current month's images folder. The constructor stores both lists and the chart kind, sizes a
 * chart control that is never shown, and creates the folder. Execute then picks the horizontal-bar
 * or the vertical-bar builder. The horizontal form plots one day's sessions by start time and is
 * saved under the day-of-year number. The vertical form plots daily totals and is saved under the
 * month-and-year name. The HTML report refers to both file names.
 */
using System;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Drawing;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for Chart.
	/// </summary>
	public class Chart
	{	
		private string monthDirImages;
		/// <summary>
		/// These are parallel lists: xValues holds DateTime entries and yValues holds TimeSpan
		/// entries at the same index. Both builders cast by index, so the lists must be the same
		/// length and hold those types.
		/// </summary>
		private System.Collections.ArrayList xValues, yValues;
		private string type;
		private Steema.TeeChart.TChart tChart1;

		public Chart(System.Collections.ArrayList XValues,System.Collections.ArrayList YValues, string Type)
		{
			xValues = XValues;
			yValues = YValues;
			type = Type;
			InitChart();
		}

		private void InitChart()
		{
			tChart1 = new Steema.TeeChart.TChart();
			tChart1.Size = GetChartSize();
			// The folder is the working directory plus the full month name and four-digit year,
			// with an images subfolder. It is created here so the later image writes do not fail
			// on a missing path.
			monthDirImages = Directory.GetCurrentDirectory()
				+"\\"+DateTime.Now.ToString("MMMMyyyy")+"\\images";
			if(!Directory.Exists(monthDirImages))
			{
				Directory.CreateDirectory(monthDirImages);
			}
		}

		public void Execute()
		{
			// Nothing is drawn for an empty list, since both builders read xValues[0] and divide
			// by the count. An unrecognised type also draws nothing.
			if(type.Equals("Bar")&& xValues.Count > 0)
			{
				CreateBar();
			}
			else if(type.Equals("HorizBar")&& xValues.Count > 0)
			{
				CreateHorizBar();
			}

		}

		/// <summary>
		/// Returns half the primary screen's bounds, e.g. 1280 x 1024 gives a 640 x 512 chart. If
		/// no screen reports itself as primary, both sizes stay 0.
		/// </summary>
		private Size GetChartSize()
		{
			int i;
			int Height = 0;
			int Width = 0;
			Screen[] ScreenArray = Screen.AllScreens;
			
			for (i = 0; i <= ScreenArray.GetUpperBound(0); i++)
			{
				if (ScreenArray[i].Primary==true)
				{
					Height = ScreenArray[i].Bounds.Height;
					Width = ScreenArray[i].Bounds.Width;
				}
			}

			Height /= 2;
			Width /= 2;
			return new Size(Width,Height);
		}

		private void CreateHorizBar()
		{
			Double total=0;
			Double average=0;
			//Day of Year is used to name the image
			int yearDay = ((DateTime)xValues[0]).DayOfYear;
			//get start of day at midnight
			DateTime ddt = ((DateTime)xValues[0]).Date;
			//convert to double to be used in Vertical Axis plot time
			Double midnight = ddt.ToOADate();
			
			Steema.TeeChart.Styles.HorizBar hBar1 = 
				new Steema.TeeChart.Styles.HorizBar(tChart1.Chart);
			Steema.TeeChart.Styles.HorizLine hLine1 = 
				new Steema.TeeChart.Styles.HorizLine(tChart1.Chart);

			//set properties
			tChart1.Aspect.View3D = false;
			hBar1.YValues.DateTime = true;
			hLine1.YValues.DateTime = true;
			for(int i =0; i < xValues.Count;i++)
			{
				// Each bar's length is the session length in minutes, and its position is the
				// session start as an OA date, labelled with the TimeSpan text. E.g. a 90-minute
				// session starting at 09:30 gets length 90 at midnight + 0.3958.
				hBar1.Add(((TimeSpan)yValues[i]).TotalMinutes,
				((DateTime)xValues[i]).ToOADate(),((TimeSpan)yValues[i]).ToString(),
				 Color.FromArgb(153,204,255));
				total+=((TimeSpan)yValues[i]).TotalMinutes;
			}
			// Mean session length in minutes, e.g. sessions of 30 and 90 minutes average to 60,
			// labelled "Average = 01:00:00".
			average = total/xValues.Count;
			//Create average line
			//spanning the whole day on the vertical axis
			hLine1.Add(TimeSpan.FromMinutes(average).TotalMinutes,midnight,
				"Average = "+TimeSpan.FromMinutes(average).ToString(),Color.Red);
			// An OA date counts whole days, and the fraction is the time of day. So midnight + 1 is
			// the next midnight, and 06:00 is midnight + 0.25. The two points
			// therefore stretch the average line across the whole day.
			hLine1.Add(TimeSpan.FromMinutes(average).TotalMinutes,midnight+1,
				"",Color.Red);

			hLine1.Marks.Visible = true;
			hLine1.Marks.DrawEvery = 2;
			hLine1.Marks.Color = Color.FromArgb(204,204,204);
			hLine1.Marks.Arrow.Color = Color.Black;
			hLine1.Marks.Style = MarksStyles.Label;
			hLine1.Marks.Font.Color = Color.Red;

			tChart1.Legend.Visible = false;
			tChart1.Header.Text = "Chart Powered by TeeChart for .NET Lite";
			tChart1.Header.Font.Color = Color.Black;
			tChart1.Header.Font.Bold = true;
			tChart1.Header.Font.Name = "Verdana";
			tChart1.Panel.Color = Color.White;
			tChart1.Panel.Bevel.Inner = BevelStyles.None;
			tChart1.Panel.Bevel.Outer = BevelStyles.None;
			hBar1.Marks.Color = Color.FromArgb(204,204,204);
			hBar1.Marks.Arrow.Color = Color.Black;
			hBar1.Marks.Style = MarksStyles.Label;
			
			
			hBar1.BarHeightPercent=5;
			//Now configure axis
			tChart1.Axes.Bottom.Labels.Angle = 90;
			tChart1.Axes.Left.Increment= 0.00;
			tChart1.Axes.Left.Labels.DateTimeFormat = "HH:mm:ss";
			tChart1.Axes.Left.Labels.Style = AxisLabelStyle.Value;
			tChart1.Axes.Bottom.Title.Caption = "Minutes worked";
			tChart1.Axes.Bottom.Title.Font.Name = "Verdana";
			tChart1.Axes.Bottom.Title.Font.Bold = true;
			tChart1.Axes.Left.Title.Caption = "Start Time";
			tChart1.Axes.Left.Title.Font.Name = "Verdana";
			tChart1.Axes.Left.Title.Font.Bold = true;
			tChart1.Axes.Left.Title.Angle = 90;
			
			//set axis boundaries so that bars are central and 
			//also so line is not plotted at extreme ends of ay
			
			tChart1.Axes.Left.SetMinMax(midnight,midnight+1);
			

			// The chart is drawn into a bitmap of its own size and saved as PNG. FileMode.Create
			// replaces any earlier image with the same name.
			Bitmap image = new Bitmap(tChart1.Width,tChart1.Height);
			Graphics gr = Graphics.FromImage(image);
			tChart1.Draw(gr);
			// The file name is the day of year of the first entry, e.g. 45.png, which matches the
			// img tag written in the daily page.
			FileStream fileStream = new FileStream(monthDirImages+"\\"+yearDay.ToString()+".png",FileMode.Create);
			image.Save(fileStream,ImageFormat.Png);
			fileStream.Close();
			gr.Dispose();
			image.Dispose();
		}

		private void CreateBar()
		{
			Double total=0;
			Double average=0;
			Steema.TeeChart.Styles.Bar bar1 = 
				new Steema.TeeChart.Styles.Bar(tChart1.Chart);
			Steema.TeeChart.Styles.Line line1 = 
				new Steema.TeeChart.Styles.Line(tChart1.Chart);
			
			//set properties
			tChart1.Aspect.View3D = false;
			bar1.XValues.DateTime = true;
			// Both axes hold date-time values. Bars sit at each day's date, and heights are
			// durations in days, so the HH:mm:ss label format reads them as times of day: 0.25 day
			// shows as 06:00:00.
			bar1.YValues.DateTime = true;
			line1.XValues.DateTime = true;
			line1.YValues.DateTime = true;
			for(int i =0; i < xValues.Count;i++)
			{
				bar1.Add(((DateTime)xValues[i]),
					((TimeSpan)yValues[i]).TotalDays,((TimeSpan)yValues[i]).ToString(),
					Color.FromArgb(153,204,255));
				total+=((TimeSpan)yValues[i]).TotalDays;
			}
			// Average in days: 2 h and 4 h give 0.125 day, shown as "Average = 03:00:00".
			average = total/xValues.Count;
			//Create average line
			//average days cause output to represent time as an integer

			line1.Add((DateTime)xValues[0],average,
				"Average = "+TimeSpan.FromDays(average).ToString(),Color.Red);
			// The average line runs from the first listed date to the last, so it spans the chart
			// only when the list is in date order.
			line1.Add((DateTime)xValues[xValues.Count-1],average,"",Color.Red);

			line1.Marks.Visible = true;
			line1.Marks.ArrowLength = 5;
			line1.Marks.Font.Color = Color.Red;
			line1.Marks.Style = MarksStyles.Label;
			line1.Marks.DrawEvery = 2;
			line1.Marks.Color = Color.FromArgb(204,204,204);
			line1.Marks.Arrow.Color = Color.Black;
			
			tChart1.Legend.Visible = false;
			tChart1.Header.Text = "Chart Powered by TeeChart for .NET Lite";
			tChart1.Header.Font.Color = Color.Black;
			tChart1.Header.Font.Bold = true;
			tChart1.Header.Font.Name = "Verdana";
			tChart1.Panel.Color = Color.White;
			tChart1.Panel.Bevel.Inner = BevelStyles.None;
			tChart1.Panel.Bevel.Outer = BevelStyles.None;
			bar1.Marks.Color = Color.FromArgb(204,204,204);
			bar1.Marks.Arrow.Color = Color.Black;
			bar1.Marks.Style = MarksStyles.Label;	

			//Now configure axis
			tChart1.Axes.Bottom.Labels.Angle = 90;
			tChart1.Axes.Bottom.Increment = 1;
			tChart1.Axes.Bottom.Labels.Style = AxisLabelStyle.Value;
			tChart1.Axes.Bottom.Title.Caption = "Day";
			tChart1.Axes.Bottom.Title.Font.Name = "Verdana";
			tChart1.Axes.Bottom.Title.Font.Bold = true;
			tChart1.Axes.Left.Title.Caption = "Hours:minutes:seconds worked";
			tChart1.Axes.Left.Title.Font.Name = "Verdana";
			tChart1.Axes.Left.Title.Font.Bold = true;
			tChart1.Axes.Left.Title.Angle = 90;
			tChart1.Axes.Left.Labels.DateTimeFormat = "HH:mm:ss";
			

			Bitmap image = new Bitmap(tChart1.Width,tChart1.Height);
			Graphics gr = Graphics.FromImage(image);
			tChart1.Draw(gr);
			// Saved under the month-and-year name, the same name the img tag in the monthly page
			// footer uses.
			FileStream fileStream = new FileStream(monthDirImages+"\\"+DateTime.Now.ToString("MMMMyyyy")+".png",FileMode.Create);
			image.Save(fileStream,ImageFormat.Png);
			fileStream.Close();
			gr.Dispose();
			image.Dispose();

		}
	}
}
