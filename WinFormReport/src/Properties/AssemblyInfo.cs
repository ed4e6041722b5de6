using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("WinForm.Tests")]
[assembly: InternalsVisibleTo("MainForm.Tests")]
