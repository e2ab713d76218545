/*
 * Plain code and description pair filled by the constructor; it carries no key or table mapping
 * attributes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanleVel.Specification
{
    public class orderType
    {
         public string code;
         public string description;

         public orderType(string c, string d)
        {
            code = c;
            description = d;
        }
    }
}
