/*
 * Empty MonoBehaviour component with no fields or behavior of its own.
 */
using UnityEngine;
using ValviDor;
using ValviDor.PC;

public class PC_OBJScale : MonoBehaviour
{
}
