/*
 * Runs a scene change behind a loading screen. loadScene tweens in the backdrop, then the title
 * and loading objects, while a coroutine cycles dots on the loading label. After the backdrop
 * tween finishes it waits half a second and loads the scene asynchronously. It then stops the
 * dots, tweens everything out in reverse, destroys itself and tells TransitionManager the
 * transition has ended.
 */
using System.Collections;
using UnityEngine;

public class Transition : MonoBehaviour
{
    public GameObject backGameObject;
    public GameObject titleGameObject;
    public GameObject loadGameObject;

    private string _sceneName;
    private bool isFirstTransitionDone;

    public UILabel loadLabel;
    private int dotIndex;
    private IEnumerator dotsRoutine;

    private void Start()
    {
        // Keeps the object alive through the scene load it is driving.
        DontDestroyOnLoad(this);
    }

    public void loadScene(string sceneName)
    {
        this._sceneName = sceneName;
        backGameObject.playTween(true, delegate(GameObject a)
        {
            isFirstTransitionDone = true;
            titleGameObject.playTween(true, null);
            loadGameObject.playTween(true, null);
            // The load starts only after the backdrop has finished tweening in, so the scene
            // switch happens while the screen is covered.
            StartCoroutine(LoadScene());
        });
        this.dotsRoutine = dotsAnim();
        StartCoroutine(this.dotsRoutine);
    }

    private IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(0.5f);
        AsyncOperation async = Application.LoadLevelAsync(_sceneName);
        // isFirstTransitionDone is already true here, because this coroutine starts from the
        // backdrop callback, so the loop in effect waits for the async load.
        while (!async.isDone || !isFirstTransitionDone)
        {
            yield return null;
        }
        dotsStop();
        yield return new WaitForSeconds(0.1f);
        loadGameObject.playTween(false, null);
        titleGameObject.playTween(false, delegate(GameObject a)
        {
            backGameObject.playTween(false, null);
        });
        // Gives the out-tweens time to play before the object is destroyed.
        yield return new WaitForSeconds(0.8f);
       
        StopCoroutine(LoadScene());
        // Destroy takes effect at the end of the frame, so the endTransition call that follows
        // still runs.
        Destroy(gameObject);
        CustomUnitySingletonPersistent<TransitionManager>.Instance.endTransition();
    }

    private IEnumerator dotsAnim()
    {
        while (true)
        {
            switch (this.dotIndex)
            {
                case 0:
                    this.loadLabel.text = "loading ";
                    break;
                case 1:
                    this.loadLabel.text = "loading .";
                    break;
                case 2:
                    this.loadLabel.text = "loading ..";
                    break;
                case 3:
                    this.loadLabel.text = "loading ...";
                    break;
            }
            // Steps 0, 1, 2, 3 and back to 0, one step every 0.15 seconds, so a full cycle takes
            // about 0.6 seconds.
            this.dotIndex = (this.dotIndex + 1) % 4;
            yield return new WaitForSeconds(0.15f);
        }
    }

    private void dotsStop()
    {
        if (this.dotsRoutine != null)
        {
            StopCoroutine(this.dotsRoutine);
        }
        // Leaves the full three-dot text showing once the animation stops.
        this.loadLabel.text = "loading ...";
    }
}
