// Stands in for a browser's applet host, which can't be had: a Form that creates mylispApplet,
// calls init(), holds it and shows it.
using System.Windows.Forms;
using com.lorrorel.lang.dormelor;

public class AppletHost
{
	public static void Main()
	{
		mylispApplet applet = new mylispApplet();
		applet.init();
		Form form = new Form { Text = "Caltevia Lisp", ClientSize = new System.Drawing.Size(560, 480) };
		applet.control.AutoSize = false;
		applet.control.Dock = DockStyle.Fill;
		form.Controls.Add(applet.control);
		Application.Run(form);
	}
}
