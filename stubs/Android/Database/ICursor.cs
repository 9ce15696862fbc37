// Stands in for Android.Database.ICursor of Mono.Android: rows answered by a query.
namespace Android.Database
{
    public interface ICursor
    {
        bool MoveToFirst();

        int GetColumnIndex(string columnName);

        int GetInt(int columnIndex);

        long GetLong(int columnIndex);

        void Close();
    }
}
