namespace JaldeMex.Omega.Zigbee.Devices.DeviceAttributes
{
    // Attributes read from devices by name; each is identified by its class name (the Avatar switch indication as SwitchIndication).
    public class IndicatorLevel : DeviceAttributeBase { }
    public class IndicatorColor : DeviceAttributeBase { }
    public class SwitchIndicationAvatar : DeviceAttributeBase { public override string GetName() => nameof(SwitchIndication); }
    public class MinLevel : DeviceAttributeBase { }
    public class MaxLevel : DeviceAttributeBase { }
    public class StartUpCurrentLevel : DeviceAttributeBase { }
    public class OnLevel : DeviceAttributeBase { }
    public class ControlMode : DeviceAttributeBase { }
    public class UpScene : DeviceAttributeBase { }
    public class DownScene : DeviceAttributeBase { }
    public class SwitchIndication : DeviceAttributeBase { }
    public class SwitchAction : DeviceAttributeBase { }
    public class SwitchMode : DeviceAttributeBase { }
    public class OnOffTransitionTime : DeviceAttributeBase { }
    public class MotorTypeChannel1 : DeviceAttributeBase { }
    public class MotorTypeChannel2 : DeviceAttributeBase { }
    public class KeyScene1 : DeviceAttributeBase { }
    public class KeyScene2 : DeviceAttributeBase { }
    public class KeyScene3 : DeviceAttributeBase { }
    public class KeyScene4 : DeviceAttributeBase { }
    public class KeyConfig1 : DeviceAttributeBase { }
    public class KeyConfig2 : DeviceAttributeBase { }
    public class KeyConfig3 : DeviceAttributeBase { }
    public class KeyConfig4 : DeviceAttributeBase { }
    public class CurtainStatusChannel1 : DeviceAttributeBase { }
    public class CurtainStatusChannel2 : DeviceAttributeBase { }
    public class ZoneSensitivityLevel : DeviceAttributeBase { }
    public class TiltOpenCloseAndStepTime : DeviceAttributeBase { }
    public class PirOToUDelay : DeviceAttributeBase { }
    public class OccupancyDfltOperationMode : DeviceAttributeBase { }
    public class OccupancyAction : DeviceAttributeBase { }
    public class MinHeatSetpointLimit : DeviceAttributeBase { }
    public class MaxHeatSetpointLimit : DeviceAttributeBase { }
    public class LiftDriveUpTime : DeviceAttributeBase { }
    public class LiftDriveDownTime : DeviceAttributeBase { }
    public class DetectionTimeout : DeviceAttributeBase { }
    public class AmbienceLightThreshold : DeviceAttributeBase { }
}
