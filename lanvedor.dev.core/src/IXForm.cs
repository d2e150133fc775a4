/*
 * Declares three small contracts: initialising a form from an object, logging messages with an
 * optional color, and closing a container.
 */
using System.Drawing;

namespace lanvedor.dev.core
{
    public interface IXForm
    {
        void Init(object item);
    }
    public interface IXLogger2
    {
        void Error(string msg);
        void Info(string msg);
        void Info(string msg, Color color);
        void Warn(string msg);
    }
    public interface IXContainer
    {
        void CloseMe();
    }
}
