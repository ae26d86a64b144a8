/*
 * Drives the player. Update reads the axes and the mouse, fires a bullet toward the cursor at most
 * once per second and tracks facing; FixedUpdate then applies velocity and picks the move or idle
 * animation. Hit points drop on enemy contact and on TakeDamage calls from spells and chasers. At
 * 0 or below, the game-over text shows and a coroutine loads the menu 1.5 s later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[SelectionBase]
public class Player_Controller : MonoBehaviour
{
    #region Fields
    // MOVEMENT
    private const float _baseMoveSpeed = 250f;
    private float _moveSpeed = _baseMoveSpeed;

    // HP
    private int _hitpoints = 100;
    private int _normalEnemyDmg = 10;

    // REFS
    public Rigidbody2D _RB;
    public Animator _animator;
    public SpriteRenderer _renderer;
    public GameObject _gameoverText;

    // ETC
    public GameObject bulletPrefab;
    public Transform firePoint;
    public float bulletSpeed = 10f;
    public bool CanShoot = true;

    // INTERNAL
    private Vector2 _moveDir = Vector2.zero;

    /// <summary>
    /// Starts facing right; only horizontal input changes this value.
    /// </summary>
    private Directions _facingDirection = Directions.RIGHT;

    /// <summary>
    /// Only right-facing clips are used; facing left is shown by flipping the sprite in
    /// UpdateAnimation.
    /// </summary>
    private readonly int _AnimMoveRight = Animator.StringToHash("Anim_Player_Move_Right");
    private readonly int _AnimIdleRight = Animator.StringToHash("Idle_Right");
    private int _currentAnimation;

    private enum Directions
    {
        UP,
        DOWN,
        LEFT,
        RIGHT
    }
    #endregion

    #region Mono
    private void Update()
    {
        GatherInput();
        CalculateFacingDirection();

        // Once the text shows, the return to the menu has started.
        if (_hitpoints <= 0 && !_gameoverText.activeSelf)
        {
            _gameoverText.SetActive(true); 
            StartCoroutine(GoToMenu());
        }
    }

    private void FixedUpdate()
    {
        MovementUpdate();
        UpdateAnimation();
    }
    #endregion

    #region Methods
    private void GatherInput()
    {
        // Raw axes skip input smoothing; the direction is normalized later, so diagonal movement
        // is not faster.
        _moveDir.x = Input.GetAxisRaw("Horizontal");
        _moveDir.y = Input.GetAxisRaw("Vertical");

        if (Input.GetMouseButtonDown(0) && CanShoot == true)
        {
            // The cast to Vector2 drops the camera's z, keeping the aim in the 2D plane;
            // Camera.main needs a camera tagged MainCamera.
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 shootDir = (mousePos - (Vector2)firePoint.position).normalized;

            GameObject bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity);
            Collider2D bulletCollider = bullet.GetComponent<Collider2D>();
            Collider2D playerCollider = GetComponent<Collider2D>();
            // The new bullet ignores the player's collider, so it cannot hit the shooter as it
            // spawns.
            Physics2D.IgnoreCollision(bulletCollider, playerCollider);
            Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
            rb.linearVelocity = shootDir * bulletSpeed;
            CanShoot = false;
            // CanShootTrue is called by name after 1 s, which limits firing to one shot per
            // second; renaming that method would stop the reset.
            Invoke("CanShootTrue", 1.0f);
        }
    }

    private void MovementUpdate()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            _moveSpeed = 375;
        }
        else
        {
            _moveSpeed = _baseMoveSpeed;
        }

        // Speed per second is this value times fixedDeltaTime: with a 0.02 s step, 250 gives 5
        // units/s, and 375 with Shift held gives 7.5.
        _RB.linearVelocity = _moveDir.normalized * _moveSpeed * Time.fixedDeltaTime;
    }
    void CanShootTrue()
    {
        CanShoot = true;
    }
    private void CalculateFacingDirection()
    {
        // With no horizontal input the previous facing is kept, so moving only vertically keeps
        // the last side.
        if (_moveDir.x != 0)
        {
            if (_moveDir.x > 0)
            {
                _facingDirection = Directions.RIGHT;
            }
            else
            {
                _facingDirection = Directions.LEFT;
            }
        }
    }

    private void UpdateAnimation()
    {
        _renderer.flipX = _facingDirection == Directions.LEFT;

        // Any nonzero input plays the move clip, even purely vertical input.
        if (_moveDir.sqrMagnitude > 0)
        {
            ChangeAnimation(_AnimMoveRight);
        }
        else
        {
            ChangeAnimation(_AnimIdleRight);
        }
    }
    private void ChangeAnimation(int animation)
    {
        // Crossfading to the playing state would restart it.
        if (_currentAnimation != animation)
        {
            _currentAnimation = animation;
            // A zero duration switches clips at once instead of blending them.
            _animator.CrossFade(animation, 0f);
        }
    }
    public void TakeDamage(int amount)
    {
        // There is no lower bound, so hit points can go negative; Update treats any value at or
        // below 0 as game over.
        _hitpoints -= amount;
    }
    #endregion
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // Each contact with an Enemy-tagged object costs 10, counted when the collision starts
            // and separately from TakeDamage.
            _hitpoints -= _normalEnemyDmg;
        }
    }
    IEnumerator GoToMenu()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Menu");
    }
}
