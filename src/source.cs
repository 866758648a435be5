/*
 * Maps a Book table with LINQ to SQL, inserts four book rows through a DataContext built from the
 * "Books" connection string, then reads every row back and prints it. Main queues the three array
 * rows and one extra row and submits them in one SubmitChanges call. A failed insert is only
 * reported, so the read-back query runs either way.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

[Table(Name = "Book")]
public class MyTable
{
    int idbook;
    /// <summary>
    /// IDBook is the primary key, so rerunning with IDs 1 to 4 already stored makes SubmitChanges
    /// throw, which the catch below reports.
    /// </summary>
    [Column(IsPrimaryKey = true)]
    public int IDBook
    {
        get { return idbook; }
        set {idbook = value;}
    }
    string name;
    [Column]
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    int amount;
    [Column]
    public int Amount
    {
        get { return amount; }
        set { amount = value; }
    }
    decimal price;
    [Column]
    public decimal Price
    {
        get { return price; }
        set { price = value; }
    }

}


/// <summary>
/// DataContext fills the public Table&lt;MyTable&gt; field Books in its constructor, so Books is
/// usable right after construction.
/// </summary>
public class MyDataBase : DataContext
{
    public Table<MyTable> Books;
    public MyDataBase(IDbConnection connection) : base(connection) { }
}

class Program
{
    public static int Main ()
    {
        MyTable[] books;
        MyDataBase MyDB;
        ConnectionStringSettings settings;
        DbConnection connection;
        IQueryable<MyTable> query;
        MyTable book;
        MyTable[] array = new MyTable[3];
        array[0] = new MyTable {IDBook = 1, Name = "Азбука", Amount = 10, Price = 10.15m};
        array[1] = new MyTable { IDBook = 2, Name = "Букварь", Amount = 20, Price = 20.25m };
        array[2] = new MyTable { IDBook = 3, Name = "Математика", Amount = 30, Price = 30.35m };
        books = array;
        book = new MyTable { IDBook = 4, Name = "География", Amount = 40, Price = 40.45m };
        settings = ConfigurationManager.ConnectionStrings["Books"];
        connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
        connection.ConnectionString = settings.ConnectionString;
        MyDB = new MyDataBase(connection);
        // Inserts are only queued here; nothing reaches the database until SubmitChanges.
        MyDB.Books.InsertAllOnSubmit(books);
        MyDB.Books.InsertOnSubmit(book);

        try
        {
            MyDB.SubmitChanges();
            Console.WriteLine("Вставка данных в базу произошла успешно!");
        }
        catch (Exception e) { Console.WriteLine("Error!\n{0}", e.Message);}

        Console.WriteLine();

        // The query is deferred and hits the database only when foreach enumerates it.
        query = from val in MyDB.Books select val;
        foreach (MyTable row in query)
        {
            Console.WriteLine("{0} {1} {2} {3}", row.IDBook, row.Name, row.Amount, row.Price);
        }

        Console.ReadKey();
        return 0;
    }

}
