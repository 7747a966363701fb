// Stands in for the J# class library (java.awt, java.awt.event, java.applet), which can't be had:
// the members that the project's files call, on System.Windows.Forms controls. Each Component holds its control.
using System.Windows.Forms;

namespace java.awt
{
	public class Color
	{
		public static readonly Color green = new Color(System.Drawing.Color.Lime);
		public static readonly Color white = new Color(System.Drawing.Color.White);
		internal readonly System.Drawing.Color color;

		Color(System.Drawing.Color c)
		{
			color = c;
		}
	}

	public interface LayoutManager
	{
	}

	// Lays out "North" first, the rest below it; gaps as margins.
	public class BorderLayout : LayoutManager
	{
		internal readonly Padding gaps;

		public BorderLayout(int hgap, int vgap)
		{
			gaps = new Padding(hgap / 2, vgap / 2, hgap - hgap / 2, vgap - vgap / 2);
		}
	}

	public class Component
	{
		public readonly Control control;

		protected Component(Control c)
		{
			control = c;
		}

		public void setBackground(Color c)
		{
			control.BackColor = c.color;
		}
	}

	// Flow layout, as AWT's default.
	public class Container : Component
	{
		public Container() : base(new FlowLayoutPanel { AutoSize = true })
		{
		}

		public void add(Component c)
		{
			control.Controls.Add(c.control);
		}

		public void add(string name, Component c)
		{
			add(c);
			// Only "North" is moved, to the front; "South", "Center" and other names stay in the
			// order they were added, where Java's BorderLayout places each in its region.
			if (name == "North")
				control.Controls.SetChildIndex(c.control, 0);
		}

		public void setLayout(LayoutManager m)
		{
			BorderLayout b = m as BorderLayout;
			// Any other LayoutManager is ignored and the flow stays; Java would lay out with it.
			if (b != null)
			{
				((FlowLayoutPanel)control).FlowDirection = FlowDirection.TopDown;
				((FlowLayoutPanel)control).WrapContents = false;
				control.Padding = b.gaps;
			}
		}
	}

	public class Panel : Container
	{
	}

	public class Label : Component
	{
		public Label(string text) : base(new System.Windows.Forms.Label { Text = text, AutoSize = true })
		{
		}
	}

	public class Button : Component
	{
		public Button(string label) : base(new System.Windows.Forms.Button { Text = label, AutoSize = true })
		{
		}

		public void addActionListener(@event.ActionListener l)
		{
			// The event carries no source or action command, unlike Java's.
			control.Click += (sender, e) => l.actionPerformed(new @event.ActionEvent());
		}
	}

	// As wide as that many digits in the control's font.
	public class TextComponent : Component
	{
		protected TextComponent(TextBox t, int columns) : base(t)
		{
			control.Width = TextRenderer.MeasureText(new string('0', columns), control.Font).Width;
		}

		public string getText()
		{
			return control.Text;
		}

		public void setEditable(bool b)
		{
			((TextBox)control).ReadOnly = !b;
		}
	}

	public class TextField : TextComponent
	{
		public TextField(int columns) : base(new TextBox(), columns)
		{
		}
	}

	public class TextArea : TextComponent
	{
		// Rows as high as a line.
		public TextArea(int rows, int columns) : base(new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical }, columns)
		{
			control.Height = rows * control.Font.Height;
		}

		public void append(string s)
		{
			((TextBox)control).AppendText(s.Replace("\n", System.Environment.NewLine));
		}
	}
}

namespace java.awt.@event
{
	public class ActionEvent
	{
	}

	public class KeyEvent
	{
	}

	public interface ActionListener
	{
		void actionPerformed(ActionEvent e);
	}

	public interface KeyListener
	{
		void keyPressed(KeyEvent e);
		void keyReleased(KeyEvent e);
		void keyTyped(KeyEvent e);
	}
}

namespace java.applet
{
	public class Applet : java.awt.Panel
	{
		public virtual void init()
		{
		}
	}
}
