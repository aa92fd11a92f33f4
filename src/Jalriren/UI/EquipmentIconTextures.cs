/*
 * Declares a MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Jalriren.UI
{
    public class EquipmentIconTextures : MonoBehaviour
    {
    }
}
