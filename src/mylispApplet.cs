/*
 * Applet front end: init lays out an input field, an Eval button and a read-only output area, then
 * initlsp prepares an environment. Each button press evaluates the field's text and appends the
 * printed result to the output.
 */
using java.awt;
using java.applet;
using java.lang;
using java.awt.@event;

using com.lorrorel.lang.dormelor; 

namespace com.lorrorel.lang.dormelor
{
public partial class mylispApplet : Applet, ActionListener
{
	public Label title;
	public TextArea text;
	public TextField commandLine;
	public Button evalButton;
	public Environment env;

	public override void init() 
	{
		setBackground(Color.green);

		title = new Label("Caltevia Lisp - A small Lisp interpreter written in Java...");
		add(title);
		Panel input = new Panel();

		commandLine = new TextField(40);
		commandLine.setBackground(Color.white);
		input.add(commandLine);

		evalButton = new Button("Eval");
		evalButton.setBackground(Color.white);
		input.add(evalButton);

		Panel output = new Panel();
		output.setLayout(new BorderLayout(10, 10));

		text = new TextArea(20, 54);
		text.setEditable(false);
		text.setBackground(Color.white);
		output.add("North", text);
		add(output);
		add(input);
		initlsp();
	}

	/* Set up the interpreter as MyLisp.init does; Eval evaluates the field */
	public virtual void initlsp()
	{
		// With no arguments, init loads the default init.lsp; the listener is added only after env
		// is set, so a press never sees a null environment.
		MyLisp l = new MyLisp(new string[0]);
		l.init();
		env = l.env;
		evalButton.addActionListener(this);
	}

	public virtual void actionPerformed(ActionEvent ae)
	{
		try
		{
			text.append(Sexpr.toStr(Evalutil.Evalstring(commandLine.getText(), env)) + "\n");
		}
		catch (System.Exception e)
		{
			// Any evaluation error is shown as its message in the output area instead of escaping
			// the handler.
			text.append(e.Message + "\n");
		}
	}
}
}
