using java.awt;
using java.applet;
using java.lang;

using com.lorrorel.lang.dormelor; 

namespace com.lorrorel.lang.dormelor
{
public partial class mylispApplet : Applet
{
	public Label title;
	public TextArea text;
	public TextField commandLine;
	public Button evalButton;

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
}
}
