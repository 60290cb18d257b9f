// The tests reach the program's internal classes (AppLog, FilePurger, DirectorySizer ...).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ZALVOTRA.Tests")]
