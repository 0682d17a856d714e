// Stand-in for the Revit host's API (Autodesk.Revit.Exceptions), which these machines lack.
namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException(string message) : base(message)
        {
        }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message)
        {
        }
    }
}
