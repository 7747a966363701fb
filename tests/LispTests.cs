/*
 * Tests drive the interpreter in two ways: Repl runs a MyLisp in this process, reading from a
 * string and capturing console output as lines, while Program runs MyLisp.exe under mono with
 * piped standard input and returns its exit code and output. Each test feeds Lisp source and
 * compares the printed lines, error messages included. The applet test instead places the applet's
 * control on a Form and clicks its eval button.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.lorrorel.lang.dormelor;
using Xunit;

// The interpreter's symbols and the console are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LispTests
{
	// MyLisp as main joins it, its reader on the given input; the printed lines.
	static string[] Repl(string input, params string[] args)
	{
		// The arguments are the program's command-line options, such as "-exec", "-init" and
		// "-notoplevel" in the tests below.
		MyLisp l = new MyLisp(args);
		// The reader is replaced after construction, so the loop reads the given string instead of
		// standard input.
		l.sr = new Sreader(new java.io.StringReader(input));
		TextWriter console = Console.Out;
		// NewLine is fixed to "\n" so the split below gives the same lines on every platform.
		StringWriter w = new StringWriter { NewLine = "\n" };
		Console.SetOut(w);
		// The finally block puts the real console back even if run throws, so later output is not
		// captured into a dead writer.
		try { l.run(); }
		finally { Console.SetOut(console); }
		// TrimEnd drops the last newline so no empty element trails: "a\nb\n" gives ["a", "b"],
		// and no output at all gives [""].
		return w.ToString().TrimEnd('\n').Split('\n');
	}

	// The program itself under mono: its exit code and what it printed.
	static Tuple<int, string> Program(string args, string input)
	{
		// MyLisp.exe is looked for in the test output directory; the args string is passed as it
		// stands, so a quoted "(quit 3)" stays one argument.
		ProcessStartInfo si = new ProcessStartInfo("mono", "MyLisp.exe " + args)
		{
			WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
			UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
		};
		using (Process p = Process.Start(si))
		{
			p.StandardInput.Write(input);
			// Closing standard input gives the program end of input, which ends its loop.
			p.StandardInput.Close();
			// Output is read to the end before waiting, so a full pipe cannot block the child
			// while this side waits.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			// Carriage returns are stripped so expectations can use "\n" alone.
			return Tuple.Create(p.ExitCode, output.Replace("\r", ""));
		}
	}

	static string TempFile(string text)
	{
		string name = Path.GetTempFileName();
		File.WriteAllText(name, text);
		return name;
	}

	[Fact]
	public void StartReadsInitAndRunsTheLoopToTheEndOfInput()
	{
		// An undefined symbol prints a message and the loop goes on to the next form; numbers
		// print as doubles, so 1 becomes 1.0.
		Assert.Equal(Tuple.Create(0, "a\n(1.0 2.0 3.0)\nSymbol <nosuchsymbol> not defined\nz\n"),
			Program("", "(car '(a b c))\n(cons 1 '(2 3))\n(nosuchsymbol)\n(car '(z))"));
		// Only the -exec form prints: with -notoplevel the input "(car '(a))" is never evaluated.
		Assert.Equal(new[] { "x " }, Repl("(car '(a))", "-exec", "(print 'x)", "-notoplevel"));
		string init = TempFile("(import \"com.lorrorel.lang.dormelor.Primitive\")\n(define frominit 'yes)\n");
		Assert.Equal(new[] { "yes" }, Repl("frominit", "-init", init));
		Assert.Equal(new[] { "nosuch.lsp Not Found." }, Repl("", "-init", "nosuch.lsp"));
	}

	[Fact]
	public void ReaderReadsPairsStringsNumbersAndComments()
	{
		Assert.Equal(new[] { "(a . b)", "\"s \"q\"\"", "(-1.5 2.0)", "(a b)", "Unknown char : 45", "Badly placed dot.", "Sexpr not ended at EOF" },
			Repl("'(a . b)\n\"s \\\"q\\\"\"\n'(-1.5 2)\n'(a ; comment\n b)\n'-\n.\n'(a"));
	}

	[Fact]
	public void Lists()
	{
		Assert.Equal(new[] { "(a b)", "nil", "(a b c)", "(c b a)", "(z b)", "(a . z)", "t", "nil", "nil", "t", "car : Argument must be Cons" },
			Repl("(cons 'a '(b)) (car nil) (append '(a b) '(c)) (reverse '(a b c)) (rplaca (list 'a 'b) 'z) (rplacd (list 'a 'b) 'z)"
				+ " (null nil) (atom '(a)) (eq '(a) '(a)) (equal '(a \"s\") '(a \"s\")) (car 'a)"));
	}

	[Fact]
	public void Variables()
	{
		string[] r = Repl("(setq x '(1 2)) x (define y 'v) y (setq g 'global) ((lambda (g) (setq g 'local) g) 'p) g"
			+ " ((lambda (g) (envaslist)) 'arg)");
		// Only the first seven lines are compared exactly, since the eighth lists the global
		// bindings after the lambda frame.
		Assert.Equal(new[] { "(1.0 2.0)", "(1.0 2.0)", "y", "v", "global", "local", "global" }, r.Take(7));
		Assert.StartsWith("((((g . arg))) (", r[7]);
		Assert.Contains("(x 1.0 2.0)", r[7]);
	}

	[Fact]
	public void Control()
	{
		Assert.Equal(new[] { "b", "yes", "a", "x", "((a) (b))", "a \"s\" ", "t" },
			Repl("(if nil 'a 'b) (cond ((eq 'a 'b) 'no) ((eq 'a 'a) 'yes)) (prog1 'a 'b) (eval '(car '(x y)))"
				+ " (mapcar (lambda (v) (cons v nil)) '(a b)) (print 'a \"s\")"));
		// quit ends the process with code 3 before any input is read, so nothing is printed.
		Assert.Equal(Tuple.Create(3, ""), Program("-exec \"(quit 3)\"", "(print 'never)"));
	}

	[Fact]
	public void FunctionsAndMacros()
	{
		Assert.Equal(new[] { "f", "(y . x)", "mk", "q", "(2.0 3.0)", "nil", "k", "nil", "m", "a", "b", "(a b c)", "(a b c d)", "((cons b a))" },
			Repl("(define f (lambda (a b) (cons b a))) (f 'x 'y) (define mk (lambda (n) (lambda () n))) ((mk 'q))"
				+ " ((lambda (a &rest r) r) 1 2 3) ((lambda (a &rest r) r) 1) ((lambda (a &aux tmp) (setq tmp a) tmp) 'k) ((lambda (a &rest r &aux tmp) tmp) 1 2)"
				+ " (define m (macro (x) (list 'car x))) (m '(a b)) (setq v 'b) `(a ,v c) `(a ,@(list 'b 'c) d) (funcbody f)"));
	}

	[Fact]
	public void Load()
	{
		string file = TempFile("(define z 'loaded)\n'last\n");
		Assert.Equal(new[] { "last", "loaded", "load : filename must be String" },
			Repl("(load \"" + file + "\") z (load 1)"));
	}

	[Fact]
	public void JavaInterop()
	{
		// Skip(1) drops the line printed for the import form.
		Assert.Equal(new[] { "sb", "#<javaobject : ab>", "\"ab\"", "mk", "(a . b)", "gs", "hello", "\"com.lorrorel.lang.dormelor.Cons\"", "t", "t", "nil", "NoSuch.Class" },
			Repl("(import \"System.Text.StringBuilder\") (define sb ((native \"System.Text.StringBuilder\" \"new\")))"
				+ " (sb \"Append\" \"ab\") (sb \"ToString\")"
				+ " (define mk (native \"com.lorrorel.lang.dormelor.Cons\" \"new\" \"java.lang.Object\" \"java.lang.Object\")) (mk 'a 'b)"
				+ " (define gs (native \"com.lorrorel.lang.dormelor.SAtom\" \"getSAtom\" \"java.lang.String\")) (gs nil \"Hello\")"
				+ " (classname (mk 'a 'b)) (isinstanceof (mk 'a 'b) \"com.lorrorel.lang.dormelor.Cons\")"
				+ " (javanullp (javanull)) (javanullp 'a) (native \"NoSuch.Class\" \"x\")").Skip(1));
	}

	[Fact]
	public void Spawn()
	{
		// Skip(2) drops the lines for the setq and import forms; the thread sleeps 300 ms, so it
		// is unfinished at first and finished after the 600 ms sleep.
		Assert.Equal(new[] { "#<javaobject : False>", "t", "done", "sleep : not a Number", "nil", "t", "#<javaobject : True>" },
			Repl("(setq th (spawn (progn (sleep 300) 'done))) (import \"com.lorrorel.lang.dormelor.MLThread\")"
				+ " (th \"isFinished\") (sleep 600) (th \"getResult\") (sleep 'a)"
				+ " (null (setq bad (spawn (car 'a)))) (sleep 300) (bad \"isFinished\")").Skip(2));
	}

	[Fact]
	public void Listeners()
	{
		string[] r = Repl("(define onact (lambda (ev) (setq got 'clicked))) (setq l (getactionlistener 'onact))"
			+ " (import (classname l)) (l \"actionPerformed\" (javanull)) got"
			+ " (define onkey (lambda (kind ev) (setq keys (cons kind keys)))) (setq keys nil) (setq k (getkeylistener \"onkey\"))"
			+ " (import (classname k)) (k \"keyPressed\" (javanull)) (k \"keyReleased\" (javanull)) (k \"keyTyped\" (javanull)) keys");
		// r[4] is the value of got, printed by the fifth form.
		Assert.Equal("clicked", r[4]);
		// The key kinds are consed onto keys, so the kinds passed for pressed, released and typed
		// come out reversed as 3, 2, 1.
		Assert.Equal("(3.0 2.0 1.0)", r.Last());
	}

	[Fact]
	public void AppletEvaluatesTheFieldWhenEvalIsPressed()
	{
		mylispApplet applet = new mylispApplet();
		applet.init();
		using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
		{
			form.Controls.Add(applet.control);
			form.Show();
			System.Windows.Forms.Button eval = (System.Windows.Forms.Button)applet.evalButton.control;
			applet.commandLine.control.Text = "(cons 'a '(b))";
			eval.PerformClick();
			applet.commandLine.control.Text = "(car 'a)";
			eval.PerformClick();
		}
		// Both the result and the error message go to the applet's text area, each on its own
		// line.
		Assert.Equal("(a b)\ncar : Argument must be Cons\n", applet.text.getText().Replace("\r", ""));
	}
}
