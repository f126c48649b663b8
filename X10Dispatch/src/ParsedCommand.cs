/*
 * Holds one command's Parser type and three name-value collections, each created empty so that
 * none is null.
 */
using System.Collections.Specialized;
using System.Web;

namespace X10Dispatch
{
    public class ParsedCommand
    {
        public Parser.CommandType CommandType;

        public NameValueCollection CommandLineParams = new NameValueCollection();
        public NameValueCollection SystemParams = new NameValueCollection();
        public NameValueCollection OutputValues = new NameValueCollection();

    }
}
