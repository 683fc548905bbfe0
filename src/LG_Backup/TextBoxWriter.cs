/*
 * Console writer that MainWindow installs. Each Write timestamps the text, appends it to the log
 * text box on that box's dispatcher thread, and appends it to a log file in the application-data
 * folder the configuration uses.
 */
using System.Windows.Controls;
using System.Text;
using System.IO;

public class TextBoxWriter : TextWriter
{
    private readonly TextBox _textBox;
    private string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\selsalio-backup\lofile.txt";

    public TextBoxWriter(TextBox textBox)
    {
        _textBox = textBox;
    }

    public override Encoding Encoding => Encoding.UTF8;

    public override void Write(char value)
    {
        string content = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + ": " + value + "\r\n";

        // Invoke blocks until the UI thread has appended the text, so writes from worker threads
        // such as the zip task wait their turn.
        _textBox.Dispatcher.Invoke(() => _textBox.AppendText(content));
        File.AppendAllText(logFilePath, content);
    }

    public override void Write(string? value)
    {
        string content = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + ": " + value + "\r\n";

        _textBox.Dispatcher.Invoke(() => _textBox.AppendText(content));
        File.AppendAllText(logFilePath, content);
    }

    // Eine Zeile ist ein Eintrag, sonst schreibt TextWriter den Zeilenumbruch als eigenen Eintrag
    public override void WriteLine(string? value) => Write(value);
}
