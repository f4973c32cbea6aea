namespace Interop.srvBRRechte
{
    /// <summary>
    /// The cEinzelfeldPflege class of the rights server, as the booking-line component's type
    /// library refers to it: evEinzelfeldMonateStart hands one over by reference. Its members and
    /// IID belong to that server's type library, which is not in these files; here it is only
    /// passed on, so the interface is declared without members and without ComImport.
    /// </summary>
    public interface cEinzelfeldPflegeClass
    {
    }
}
