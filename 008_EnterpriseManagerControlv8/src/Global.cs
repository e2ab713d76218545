/*
 * Creates one static logger that the classes here share for their info, warning and error output.
 */
using Mitavan.Lib;

namespace EnterpriseManagerControl.v8
{
    public class Global
    {
        public Global()
        {
        }

        public static Logger logger = new Logger("EnterpriseManagerControl", "https://SENTRY_KEY@sentry.example/0", false);
    }
}
