/*
 * Empty component with no fields or behaviour.
 */
using UnityEngine;

public class SCR_SettingsManager : MonoBehaviour
{
}
