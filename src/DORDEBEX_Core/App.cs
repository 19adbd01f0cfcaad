namespace DORDEBEX_Core
{
    /// <summary>
    /// Application context; the host sets User when someone signs in.
    /// </summary>
    public static class App
    {
        public static CurrentUser User { get; set; }
    }
}
