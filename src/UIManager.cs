/*
 * Singleton UI holding score and a life counter. Add raises the score and refreshes its text and
 * animation. A coroutine started in Start counts Life down once per second, updating the health
 * text, and reloads the current scene when it reaches zero.
 */
using System.Collections;
using _Calnoto;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoSingleton<UIManager>
{
    [SerializeField] private Text _scoreText;
    [SerializeField] private Text _healthText;
    [SerializeField] private Animator _scoreAnimator;
    [SerializeField] private Animator _healthAnimator;

    public int Score;
    public int Life = 60;

    private void Start() => StartCoroutine(LifeCountdown());

    private IEnumerator LifeCountdown()
    {
        // With Life at 60, the loop runs 60 times, about 60 seconds of game time, before the
        // restart; a Life already at zero restarts at once.
        while (Life > 0)
        {
            yield return new WaitForSeconds(1);
            Life -= 1;
            _healthText.text = Life.ToString();
            _healthAnimator.SetTrigger("Health");
        }

        LevelManager.Instance.RestartCurrent();
    }

    protected override void Awake()
    {
        base.Awake();

        if (!_scoreText) _scoreText = GetComponentInChildren<Text>();
        if (!_healthText) _healthText = GetComponentInChildren<Text>();

        if (!_scoreAnimator) _scoreAnimator = GetComponentInChildren<Animator>();

        // Shows the starting score and fires the ScoreUp trigger once at load.
        UpdateScoreUI();
    }

    /// <summary>
    /// Maps 3, 2 or 1 to that many heart symbols; any other value clears the text.
    /// </summary>
    public void UpdateHealth(int value)
    {
        switch (value)
        {
            case 3:
                _healthText.text = "<3 <3 <3";
                break;
            case 2:
                _healthText.text = "<3 <3";
                break;
            case 1:
                _healthText.text = "<3";
                break;
            default:
                _healthText.text = string.Empty;
                break;
        }
    }

    internal void Add(int value)
    {
        Score += value;
        UpdateScoreUI();
    }

    private void UpdateScoreUI()
    {
        _scoreAnimator.SetTrigger("ScoreUp");
        _scoreText.text = Score.ToString();
    }
}
