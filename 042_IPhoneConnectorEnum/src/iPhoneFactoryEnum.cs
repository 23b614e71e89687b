namespace IPhoneConnector.Enum {
    /// <summary>
    /// Explicit values 0 to 13 fix each member's number; renumbering or inserting members changes
    /// any stored or compared integer values.
    /// </summary>
    public enum iPhoneFactoryEnum {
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

        /// <summary>
        /// Member name is used as spelled; renaming breaks references to it.
        /// </summary>
        FrontCameCaptityraModuleSerialNumStringType = 11,

        BackCameraModuleSerialNumStringType = 12,

        SerialNumberType = 13
    }
}
