namespace DB_ABT.Views
{
    //
    // Rückmeldung der Validierung an das Fenster
    //
    public interface IError
    {
        void setError(bool error);
    }
}
