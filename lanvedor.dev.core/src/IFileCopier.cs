/*
 * Contract for a copier that is started on a source folder and a target folder, then stopped.
 */
namespace lanvedor.dev.core
{
    public interface IFileCopier
    {
        void SetWebStarted(bool value);
        void Start(IXLogger2 logger, string srcFolder, string trgFolder);
        void Stop();
    }
}
