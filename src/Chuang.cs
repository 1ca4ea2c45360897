using UnityEngine;

/// <summary>
/// Start has an empty body, so this component adds no behavior when it starts.
/// </summary>
public class Chuang : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

   
}
