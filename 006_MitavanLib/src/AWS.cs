using Amazon;
using Amazon.S3;

namespace Mitavan.Lib
{
    internal class AWS
    {
    }
}
