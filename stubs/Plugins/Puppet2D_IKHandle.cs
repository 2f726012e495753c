// Stand-in for Puppet2D's IK handle: the scripts only move its transform (a scene builder parents what should follow it).
using UnityEngine;

public class Puppet2D_IKHandle : MonoBehaviour
{
}
