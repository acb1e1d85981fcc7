/*
 * Ignores typeId and returns a new DropboxSettingUI on every call.
 */
using System;

namespace Mivolix.Action
{
	public class SettingUIFactory2 : IActionSettingUIFactory2
	{
		#region IActionSettingUIFactory2 メンバ

		IActionSettingUI2 IActionSettingUIFactory2.Create(Guid typeId)
		{
			return new DropboxActionUI2.DropboxSettingUI();
		}

		#endregion
	}
}
