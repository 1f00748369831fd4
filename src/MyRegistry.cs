/*
 * Wraps Basis helpers: reads the "Programmpath" value under C_REG_ADR_PRJ and creates a path,
 * showing a message when creation returns false.
 */
namespace DB_ABT {
	public class MyRegistry {

		public static string C_REG_ADR_PRJ = @"SOFTWARE\JALLATEC\ABT";
		public static string C_REG_PRJNAME = "DBABT";

		public static string getPRJProgrammPfad() {

			return Basis.ReadRegString(C_REG_ADR_PRJ, "Programmpath");

		}

		public static void createPath(string path) {
			// A false result is only shown as a message; the caller gets no return value and
			// continues.
			if (!Basis.anlegenPfade(path)) {
				Basis.ErrorMsg("Fehler beim Anlegen des Pfades\r\n" + path, "PRJ-Pfade");
			}
		}

	}
}
