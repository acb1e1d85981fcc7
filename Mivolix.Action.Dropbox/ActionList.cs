/*
 * Exposes one shared list of Dropbox actions and one shared action instance as static properties.
 */
using System;
using System.Collections.Generic;

namespace Mivolix.Action.Dropbox
{
    public static class ActionList
    {
        public static List<DropboxActionImpl> ArraList { get; set; }
        public static DropboxActionImpl StaticAction { get; set; }
    }
}
