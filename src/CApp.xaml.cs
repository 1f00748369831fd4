using System.Windows;
using DB_ABT.ViewModels;
using DB_ABT.Fenster;
using DB_ABT.Views;
using DB_ABT.Models;

using DB_ABT.DBS_Klassen;
// 
namespace DB_ABT
{
    // Benutzerdefinierte App-Klasse, um daraus den Namensraum DB_ABT abzuleiten
    // Diese Klasse liegt in CApp.cs, weil die generierte Datei App.xaml.cs nach jedem 
    // neuen build wieder überschrieben wird.
    public partial class App : Application
    {
	}
}
