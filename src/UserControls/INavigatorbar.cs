namespace DB_ABT.UserControls
{
    //
    // Interface der Navigationbar: nr ist die Nummer der Navigationbar im Fenster
    //
    public interface INavigatorbar
    {
        void setFirst(int nr);
        void setPrev(int nr);
        void setNext(int nr);
        void setLast(int nr);
        void setInsert(int nr);
        void setDelete(int nr);
        void setCancel(int nr);
        void setFilter(int nr, string filter);
    }
}
