// Plain stand-ins for the car controller package's camera scripts, which gameplay switches off on a win.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour { }
public class RCCCamManager : MonoBehaviour { }
