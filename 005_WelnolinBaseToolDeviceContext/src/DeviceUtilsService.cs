/*
 * Keeps one process-wide serial number in a static property, shared by every caller without
 * locking. CheckSerialNumberChange compares it with the serial in the device state: the first call
 * or a match just records it, while a mismatch shows an info dialog and moves the program's access
 * level to the device's. A successful write of the serial-number parameter also updates it through
 * SetGlobalSerial.
 */
using System;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.WpfCommon.MVVM;
using Welnolin.WpfCommon.Tools;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;

namespace Welnolin.Base.Tool.DeviceContext
{
    public static class DeviceUtilsService
    {
        public static string GlobalSerial { get; private set; }

        public static void SetGlobalSerial(string serial)
        {
            GlobalSerial = serial;
        }

        public static void CheckSerialNumberChange(DeviceContext _deviceContext, ProtocolDevice _protocolDevice)
        {
            var deviceSerial = _deviceContext.GetDeviceState().Serial;

            // Both shortcut cases adopt the device serial silently: null on the first call, or
            // "A1" against "A1"; only "A1" against "B2" reaches the dialog below.
            if (GlobalSerial == null || string.Equals(GlobalSerial, deviceSerial))
            {
                GlobalSerial = deviceSerial;
                return;
            }

            // The message names both the previous and the new serial.
            var serialInfo = $"Сменился прибор. Был SN_{GlobalSerial} , стал SN_{deviceSerial}. Будьте внимательны в ТБК-Сервис открыт проект от предыдущего прибора.";

            var deviceAccessLevel = _protocolDevice.GetLevel();
            // The note about the access level is appended only when the program's level differs
            // from the device's.
            if (!_deviceContext.IsProgrammAccessEqualsTo(deviceAccessLevel))
            {
                // The conversion yields a nullable, and .Value is read directly to get the display
                // name.
                var deviceParamAccessType = ParamAccessTypeMethods.GetFromValue(deviceAccessLevel);
                serialInfo += $"\nУровень доступа в программе будет изменен на уровень доступа в приборе ({ParamAccessTypeMethods.GetName(deviceParamAccessType.Value)}).";
            }

            DialogShower.ShowInfoOk(serialInfo);
            // Runs after the modal dialog returns, and whether or not the levels differed.
            _deviceContext.SetAccessLevel(deviceAccessLevel);
            GlobalSerial = deviceSerial;        
        }

        public static void UpdateSerial(DeviceContext deviceContext)
        {
            GlobalSerial = deviceContext.GetDeviceState().Serial;
        }
    }
}
