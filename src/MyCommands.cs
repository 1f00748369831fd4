namespace DB_ABT
{
    using System.Windows.Input;
    using System.Windows;
    /// <summary>
    /// Stellt Befehle für die Anwendung bereit.
    /// </summary>
    public class MyCommands
    {
        /// <summary>
        /// Each command is created once in the static constructor and exposed through a read-only
        /// property, so every binding shares the same instance.
        /// </summary>
        private static RoutedUICommand openDBFile;
        private static RoutedUICommand newDBFile;
        private static RoutedUICommand close;
        private static RoutedUICommand abt;
        private static RoutedUICommand employee;
        private static RoutedUICommand employee2;
        private static RoutedUICommand masterDetails;
        private static RoutedUICommand dBS_Console;
        private static RoutedUICommand options;


        /// <summary>
        /// The static constructor runs before the first property access, so the getters never
        /// return null. The arguments are the label shown to the user, the command name, and the
        /// owning type.
        /// </summary>
        static MyCommands()
        {
            // Ctrl+N is attached as an input gesture. It only fires where a window has a binding
            // for this command.
            newDBFile = new RoutedUICommand
            (
                "Neue Datenbank",
                "newDatabase",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                    new KeyGesture(Key.N, ModifierKeys.Control)
                }
            );
            // Ctrl+O is attached as an input gesture, with the same binding requirement as
            // NewDBFile.
            openDBFile = new RoutedUICommand
            (
                "Öffnen einer Datenbank",
                "openDatabase",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                    new KeyGesture(Key.O, ModifierKeys.Control)
                }
            );
            // An empty gesture collection means no keyboard shortcut. This command and all the
            // ones below can only be reached through a menu item or a button.
            close = new RoutedUICommand
            (
                "Schließen",
                "close",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                }
            );

            abt = new RoutedUICommand
            (
                "Abteilung",
                "abt",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                }
            );
            employee = new RoutedUICommand
            (
                "Mitarbeiter",
                "mitarbeiter",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                }
            );
            employee2 = new RoutedUICommand
            (
                "Mitarbeiter mit dnamischen Spalten",
                "mitarbeiter2",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                }
            );
            masterDetails = new RoutedUICommand
            (
                "Masterdetails",
                "masterdetails",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                }
            );
            dBS_Console = new RoutedUICommand
            (
                "Datenbank Konsole",
                "DBS_Console",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                }
            );
            options = new RoutedUICommand
            (
                "Einstellungen",
                "Options",
                typeof(MyCommands),
                new InputGestureCollection()
                {
                }
            );
        }


        /// <summary>
        ///  Bietet dem Benutzer an eine vorhandene Datenbank zu öffnen.
        /// </summary>
        public static RoutedUICommand OpenDBFile { get { return openDBFile; } }

        /// <summary>
        ///  Bietet dem Benutzer an eine neue Datenbank anzulegen .
        /// </summary>
        public static RoutedUICommand NewDBFile { get { return newDBFile; } }

        /// <summary>
        /// Beendet das Anwendung mit abfrage ob zuhor eine Sicherung der Daten nötigt ist.
        /// </summary>
        public static RoutedUICommand Close { get { return close; } }

        /// <summary>
        /// Anzeige der Abteilung
        /// </summary>
        public static RoutedUICommand Abt { get { return abt; } }

        /// <summary>
        /// Anzeige des Mitarbeiters
        /// </summary>
        public static RoutedUICommand Employee { get { return employee; } }

        /// <summary>
        /// Anzeige des Mitarbeiters. Hier werden die Spaltne der Datenbank übernommen.
        /// </summary>
        public static RoutedUICommand Employee2 { get { return employee2; } }

        /// <summary>
        /// Anzeige als Masterdetails
        /// </summary>
        public static RoutedUICommand MasterDetails { get { return masterDetails; } }


        /// <summary>
        /// Menüpunkt für die Konsole zu sherheit und optimierung.
        /// </summary>
        public static RoutedUICommand DBS_Console { get { return dBS_Console; } }

        /// <summary>
        /// Menüpunkt für verschiedene Einstellungen in der Anwendung.
        /// </summary>
        public static RoutedUICommand Options { get { return options; } }
    }
}
