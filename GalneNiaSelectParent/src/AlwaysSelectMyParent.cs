/*
 * Declares an empty Unity component with no fields or methods of its own.
 */
using System.Runtime.CompilerServices;
using GalneNia.SelectParent;
using UnityEngine;

namespace GalneNia.SelectParent
{
	public class AlwaysSelectMyParent : MonoBehaviour
	{
	}
}
