using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PrintResult : MonoBehaviour
{
    int score;
    float time;
    Text text;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Text component on the same GameObject.
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
