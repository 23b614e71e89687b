/*
 * Numbers fourteen device factory items from 0 to 13, then gives each one a second name with the
 * same value, so code using either naming passes identical integers.
 */
namespace IPhoneConnector.Enum {
    public enum iPhoneFactoryEnum {
        /// <summary>
        /// The values run without gaps from 0 to 13, so casting any int in that range gives a named
        /// item.
        /// </summary>
        DeviceModelType = 0,

        TotalDiskCapacityType = 1,

        ModelNumberType = 2,

        RegulatoryModelNumberType = 3,

        RegionInfoType = 4,

        BatteryNumberType = 5,

        FingerPrintNumberType = 6,

        BluetoothAddressType = 7,

        EthernetAddressType = 8,

        WifiAddressType = 9,

        MLBSerialNumberType = 10,

        FrontCameCaptityraModuleSerialNumStringType = 11,

        BackCameraModuleSerialNumStringType = 12,

        SerialNumberType = 13,

        // The same items under the names the device verification module uses (one value each).
        Modelname = DeviceModelType,
        TotalDiskCapacity = TotalDiskCapacityType,
        Modelnumber = ModelNumberType,
        RegulatoryModelNumber = RegulatoryModelNumberType,
        RegionInfo = RegionInfoType,
        BatterySerialNumber = BatteryNumberType,
        FingerSerialNumber = FingerPrintNumberType,
        BlueToothAddress = BluetoothAddressType,
        EthernetAddress = EthernetAddressType,
        WifiAddress = WifiAddressType,
        /// <summary>
        /// SerialNumber equals MLBSerialNumberType (10), while DeviceSerialNumber equals
        /// SerialNumberType (13).
        /// </summary>
        SerialNumber = MLBSerialNumberType,
        FrontCameraSerialNumber = FrontCameCaptityraModuleSerialNumStringType,
        RearCameraSerialNumber = BackCameraModuleSerialNumStringType,
        /// <summary>
        /// Because each alias shares its value, ToString or Enum.GetName may return either name.
        /// </summary>
        DeviceSerialNumber = SerialNumberType
    }
}
