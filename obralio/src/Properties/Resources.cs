namespace obralio.Properties
{
    /// <summary>
    /// The shared images (Resources.resx) that frmMain reads through
    /// ComponentResourceManager(typeof(Resources)).
    /// </summary>
    internal class Resources
    {
    }
}
