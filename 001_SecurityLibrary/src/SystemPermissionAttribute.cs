/*
 * Marker attribute with no members or usage restrictions; it carries only its presence.
 */
using System;

namespace Security.Library
{
    public class SystemPermissionAttribute : Attribute
    {
    }
}
