// Stand-in for the UI kit's checkbox widget (not served by any registry): only the member that
// CharacterScript2.Start sets.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked;
}
