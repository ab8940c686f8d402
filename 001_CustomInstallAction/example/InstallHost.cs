using System.Collections;
using System.Configuration.Install;

namespace CustomInstallAction
{
    /// <summary>
    /// Plays Windows Installer's part for the CP210x_Installer custom action: hands it SOURCEDIR
    /// (args[0], a Windows path) and calls Install, then Commit, with the saved state.
    /// SOURCEDIR is put in Parameters as .NET parses "/SOURCEDIR=..."; Mono's parser would keep
    /// the '/' in the name and lower-case the path.
    /// </summary>
    static class InstallHost
    {
        static void Main(string[] args)
        {
            IDictionary savedState = new Hashtable();
            using (CP210x_Installer installer = new CP210x_Installer())
            {
                installer.Context = new InstallContext();
                installer.Context.Parameters["SOURCEDIR"] = args[0];
                installer.Install(savedState);
                installer.Commit(savedState);
            }
        }
    }
}
