/*
 * Builds a spinnable seed wheel and shows a rose picture and description for the chosen slot.
 * Awake finds the scene objects by name and places 43 slot copies of the Degree object around the
 * wheel, sized for the screen height and starting locked. Start unlocks slots 0 and 1 and fills
 * the description list, whose order must match the slot order. Each frame, Update unlocks the slot
 * whose index equals SeedCombinations.result on the main camera, turns a mouse drag on the wheel
 * into torque on its Rigidbody, and fills or clears the rose panel from the seedButtonClicked and
 * infoButtonClicked flags. Those flags and clickedSeedNumber are public and are only read here,
 * never reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;




/// <summary>
/// Pointer down and up on this object only set wheelButtonClicked; the dragging itself is read in
/// Update from Input, so the wheel turns only while that flag is set and the drag keeps going.
/// </summary>
public class UI_Wheel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    /// <summary>
    /// Found by the name "Wheel" in Awake; the slots are parented under its transform, and its
    /// Rigidbody takes the torque.
    /// </summary>
    public Button wheelBase;
    /// <summary>
    /// Mouse movement since the previous frame during a drag; its length scales the turn value.
    /// </summary>
    public Vector3 delta = Vector3.zero;
    /// <summary>
    /// Mouse position on the last drag frame, reset on the press frame so the first delta doesn't
    /// jump from an old position.
    /// </summary>
    Vector3 lastPos = Vector3.zero;
    /// <summary>
    /// Signed turn amount from the last drag frame; it is multiplied into the torque every frame
    /// and set back to zero only on mouse release.
    /// </summary>
    public float turn;
    /// <summary>
    /// Torque scale: with torque 2 and turn 2.7 the applied torque is 5.4 along this object's
    /// forward axis.
    /// </summary>
    public float torque = 2;
    public Rigidbody rb;
    /// <summary>
    /// True between pointer down and pointer up on this object, and forced false while the menu is
    /// folded.
    /// </summary>
    public bool wheelButtonClicked;

    /// <summary>
    /// Screen size is read once in Awake, so the quadrant tests and slot sizes don't follow a later
    /// change of resolution.
    /// </summary>
    public float screenHeight;
    public float screenWidth;
    /// <summary>
    /// Replaced in Awake by the scene object named "Degree", which then serves as the template for
    /// every slot.
    /// </summary>
    public GameObject degreePrefab;

    /// <summary>
    /// Indexed by slot number; an unlocked index must be below this count or the sprite lookup
    /// throws, and Update only unlocks indexes below it.
    /// </summary>
    public List<Sprite> seedSprites = new List<Sprite>();
    /// <summary>
    /// One entry per instantiated slot in creation order, so slot i sits at i * 8.37 degrees and
    /// carries seedNumber i.
    /// </summary>
    public List<GameObject> seedButtons  = new List<GameObject>();
    /// <summary>
    /// While true, Update shows the rose for clickedSeedNumber every frame.
    /// </summary>
    public bool seedButtonClicked;
    /// <summary>
    /// Slot index compared against each slot's list index in Update; a value outside 0..42 shows
    /// nothing.
    /// </summary>
    public int clickedSeedNumber;

    /// <summary>
    /// Image that shows the selected rose; Update sets it to opaque white when a seed is chosen and
    /// fully transparent for the info view.
    /// </summary>
    Image rose;
    Text roseDescription;

    /// <summary>
    /// Rose pictures indexed by slot number, read as roseSprites[i] when slot i is selected.
    /// </summary>
    public List<Sprite> roseSprites = new List<Sprite>();
    /// <summary>
    /// Descriptions indexed by slot number; Start appends 43 entries, one for each slot.
    /// </summary>
    public List<string> roseInformationText = new List<string>();

    /// <summary>
    /// Locked-slot picture set on every slot in Awake before any unlocking.
    /// </summary>
    public Sprite blankSeed;

    public bool loadButtonPressed;

    public GameObject UIMenuButton;

    public AudioClip wheelRol;

    /// <summary>
    /// While true, Update clears the rose panel and shows letterText, and since it runs after the
    /// seed branch it wins if both flags are set.
    /// </summary>
    public bool infoButtonClicked;
    /// <summary>
    /// Panel that is hidden in Start and whenever a seed is shown, and shown only in the info view.
    /// </summary>
    GameObject letterText;

    /// <summary>
    /// Slot indexes that show their real sprite and an enabled button; it is deduplicated after
    /// each add, so one index appears at most once.
    /// </summary>
    public List<int> unlockedSeeds = new List<int>();

    /// <summary>
    /// All the GameObject.Find lookups need those objects to be active in the scene at load time,
    /// because Find returns null otherwise and the GetComponent calls that follow then throw.
    /// </summary>
    void Awake () {
        wheelBase = GameObject.Find("Wheel").GetComponent<Button>();
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        degreePrefab = GameObject.Find("Degree");

        rose = GameObject.Find("Rose").GetComponent<Image>();
        roseDescription = GameObject.Find("RoseDescription").GetComponent<Text>();

        letterText = GameObject.Find("LettersFromCharlotteText");

        // Creates 43 slots spaced 8.37 degrees apart, so the last one sits at 42 * 8.37 = 351.54
        // degrees and together they fill almost a full circle of 360.
        for (int i = 0; i < 43; i++) {

            // Each copy is rotated about Z by i * 8.37 degrees, for example i = 10 gives 83.7
            // degrees, so moving its child straight up along local Y places it on the rim.
            GameObject degyree = Instantiate(degreePrefab, transform.position, Quaternion.Euler(transform.rotation.x, transform.rotation.y, (i * 8.37f)));
            // Setting parent after Instantiate keeps the world placement and makes the slots turn
            // with the wheel.
            degyree.transform.parent = wheelBase.transform;
            // The four height bands cover every value with no overlap (above 2000, 1500 to 2000,
            // 1000 to 1500, up to 1000), so each slot gets exactly one radius and scale. For a
            // height of 2400 the radius is 2400 / 2.95 ≈ 813.6 and the scale is 2.4 * 0.85 = 2.04.
            if (screenHeight > 2000f) {
                degyree.transform.GetChild(0).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, (screenHeight) / 2.95f);
                degyree.transform.GetChild(0).transform.GetComponent<RectTransform>().localScale = new Vector3((screenHeight / 1000)*0.85f, (screenHeight / 1000) *0.85f, (screenHeight / 1000) * 0.85f);
            }

            // For a height of 1920 the child sits 1920 / 2.15 ≈ 893.0 up and is scaled by 1.92 *
            // 1.05 = 2.016.
            if (screenHeight > 1500f && screenHeight <= 2000f) {
                degyree.transform.GetChild(0).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, (screenHeight) / 2.15f);
                degyree.transform.GetChild(0).transform.GetComponent<RectTransform>().localScale = new Vector3((screenHeight / 1000) * 1.05f, (screenHeight / 1000) * 1.05f, (screenHeight / 1000) * 1.05f);
            }
            // For a height of 1080 the radius is 1080 / 1.5 = 720 and the scale is 1.08 * 1.5 =
            // 1.62.
            if (screenHeight > 1000f && screenHeight <= 1500f) {
                degyree.transform.GetChild(0).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, (screenHeight) / 1.5f);
                degyree.transform.GetChild(0).transform.GetComponent<RectTransform>().localScale = new Vector3((screenHeight / 1000) * 1.5f, (screenHeight / 1000) * 1.5f, (screenHeight / 1000) * 1.5f);
            }
            // For a height of 720 the radius equals the height, 720, and the scale is 0.72 * 2.4 =
            // 1.728.
            if (screenHeight <= 1000f) {
                degyree.transform.GetChild(0).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, (screenHeight) / 1f);
                degyree.transform.GetChild(0).transform.GetComponent<RectTransform>().localScale = new Vector3((screenHeight / 1000) * 2.4f, (screenHeight / 1000) * 2.4f, (screenHeight / 1000) * 2.4f);
            }
            // The list position here is the slot's number everywhere else: seedNumber, sprite
            // lookup, rose lookup and description lookup.
            seedButtons.Add(degyree.gameObject);
        }
        // Every slot starts locked: blank sprite and button disabled, so it can't be clicked until
        // it is unlocked.
        for (int i = 0; i < seedButtons.Count; i++) {
            seedButtons[i].transform.GetChild(0).transform.GetComponent<Image>().sprite = blankSeed;
            seedButtons[i].transform.GetChild(0).transform.GetComponent<Button>().enabled = false;
            // Gives the slot's UI_SeedButton the same index it has in seedButtons.
            seedButtons[i].transform.GetChild(0).GetComponent<UI_SeedButton>().seedNumber = i;
        }

        // Its UI_Menu.menuUnfold flag is read each frame in Update to allow or block turning the
        // wheel.
        UIMenuButton = GameObject.Find("MenuButton");
    }
    /// <summary>
    /// Runs after every Awake, so seedButtons already holds all 43 slots when the unlock loop below
    /// indexes it.
    /// </summary>
    void Start () {
        letterText.SetActive(false);
        rb = wheelBase.GetComponent<Rigidbody>();

        // Slots 0 and 1 always start unlocked, and Distinct removes a repeat if the list already
        // held either index, for example one set in the inspector.
        unlockedSeeds.Add(0);
        unlockedSeeds.Add(1);

        unlockedSeeds = unlockedSeeds.Distinct().ToList();

        // Every index in unlockedSeeds must be below both 43 and seedSprites.Count, or this lookup
        // throws.
        for (int i = 0; i < unlockedSeeds.Count; i++) {
            seedButtons[unlockedSeeds[i]].transform.GetChild(0).transform.GetComponent<Image>().sprite = seedSprites[unlockedSeeds[i]];
            seedButtons[unlockedSeeds[i]].transform.GetChild(0).transform.GetComponent<Button>().enabled = true;
        }

        // These strings are appended in order, so the Nth string belongs to slot N and pairs with
        // roseSprites[N]; inserting or removing one shifts every later pairing.
        roseInformationText.Add("Adelaide Hoodless was a Canadian educational reformer who founded the international women’s organization known as the Women’s Institute and raising the level of education for girls. Her achievements signaled a new era of activism for women at the dawn of a new century. (February 27, 1857 – February 26, 1910)");

        roseInformationText.Add("Agatha Christie was an English writer best known for her detecitve and mystery, particularly those revolving around her fictional detectives Hercule Poirot and Miss Marple. She sold billions of copies and was also a noted playwright and romance author. (September 15, 1890 – January 12, 1976)");

        roseInformationText.Add("Alice Hamilton was an American physician who is best known as a leading expert in the field of lead poisoning and industrial disease. Her work led to improved safety standards worldwide. She was also the first woman appointed to the faculty of Harvard University. (February 27, 1869 – September 22, 1970)");

        roseInformationText.Add("Amelia Earhart was an American aviation pioneer. She was the first female pilot to fly solo across the Atlantic Ocean. She set many other records, wrote best-selling books about her flying experiences and was instrumental in the formation of The Ninety-Nines, an organization for female pilots. (July 24, 1897 – July 2, 1937)");

        roseInformationText.Add("Anna Pavlovna was a Russian prima ballerina and choreographer. Pavlova is most recognized for the creation of the role ‘The Dying Swan’ and, with her own company, became the first ballerina to tour ballet around the world. (January 31, 1881 – January 23, 1931)");

        roseInformationText.Add("Astrid Gräfin von Hardenberg was the daughter of the opponent to the national socialist regime Carl-Hans Graf von Hardenberg. In July 1944 the family mansion was confiscated because of the family's involvement in the 20 July plot against Hitler. In 1998, Astrid von Hardenberg created the Carl-Hans von Hardenberg Foundation in memory of her father. (5 May 1925 – 4 February 2015)");

        roseInformationText.Add("Astrid Lindgren was a Swedish writer of fiction and screenplays. She is best known for several children’s books, such as Pippi Longstocking, Ronia the Robber’s Daughter and The Brothers Lionheart. (November 14, 1907 – January 28, 2002)");

        roseInformationText.Add("Audrey Hepburn was a British actress, model, dancer and humanitarian. As the star of Breakfast at Tiffany’s, she is on of Hollywood’s greates style icons and one of the world’s most succesful actresses. Later in her life, she became a goodwil ambassador for UNICEF to raise awareness about children in need. (May 4, 1929 – January 20, 1993)");

        roseInformationText.Add("Countess Louise Augusta zu Stolberg-Stolberg is known for her lively correspondence with the poet and thinker Johann Wolfgang von Goethe. She is known as ‘Goethes Gustchen’ in the history of literature. (January 7, 1753 – May 30, 1835)");

        roseInformationText.Add("Barbra Streisand is an American singer, songwriter, actress and filmmaker. Mastering almost every entertainment medium, she became the highest selling female recording artist of all time and has won numerous awards for her work. (April 24, 1942)");

        roseInformationText.Add("Brigitte Bardot is a French actress, singer, dancer and model. She was a global icon of beauty and continues to be celebrated by a numerous art and fashion institues. Later in her life she became an animal rights activist. (September 28, 1934)");

        roseInformationText.Add("Cleopatra was the last active ruler of the Ptolemaic Kingdom of Egypt and one of the most famous rulers in history. Her legacy is her story to keep Egypt together in a time of turmoil and how she proved to be as powerful a leader as any of her male counterparts. (1st century of B)");

        roseInformationText.Add("Coretta Scott King was an American civil rights leader, author and wife of Martin Luther King. She helped lead the Civil Rights Movement and established a career of her own alongside her husband. Throughout her life, she remained an active advocate for African-American equality. (April 27, 1927 – January 30, 2006)");

        roseInformationText.Add("Della Reese was an American singer and actress, best known for her talents in gospel and her role on the show ‘Touched by an Angel’. In 1969 she hosted her own talk show series called Della, becoming the first black woman to do so. (July 6, 1931 – November 19, 2017)");

        roseInformationText.Add("Diana came to prominence when her engagement to Prince Charles was announced to the world in 1981. She was one of the most beloved members of the British royal family because of her involvement and leadership in dozens of charities. (July 1, 1961 – August 31, 1997)");

        roseInformationText.Add("Diana Ross is an American singer, actress and record producer. She rose to fame as the lead singer of the vocal group the Supremes before creating her successful solo career, which spans more than four decades. (March 26, 1944)");

        roseInformationText.Add("Dolly Parton is a well known country singer, songwriter, multi-instrumentalist, record producer, actress, author and philanthropist. Since her early career, she has started her own publishing company and record label. Known for her thoughtful narratives and distinctive vocals, she has won numerous awards. (January 19, 1946)");

        roseInformationText.Add("Doris Day is an American actress, singer and animal welfare activist. Before injuring her leg, she started out as a dancer. Later she sang with big bands before going solo and recording more than 650 songs. She also founded several animal welfare organizations. (April 3, 1922)");

        roseInformationText.Add("Edith Holden was a British artist and art teached. She was born in Kings Norton, Birmingham. She became famous following the posthumous publication of her Nature Notes for 1906 a.k.a. The Country Diary of an Edwardian Lady, which was an enormous succes. (September 26, 1871 – March 15, 1920)");

        roseInformationText.Add("Elizabeth I ruled over England for 44 years, establishing peace and stability for her country after a long history of turmoil and division. In 1588 she defeated the Spanish Armada which is considerd on the greates military victories in English history. (September 7, 1533 – March 24, 1603)");

        roseInformationText.Add("Elizabeth Taylor was an American actress, humanitarian and one of the most popular stars of Hollywood cinema in the 1950’s. Despite having her personal life being the subject of constant media attention, she continued to act. In 1991 she launched the Elizabeth Taylel HIV/AIDS Foundation. (February 27, 1932 – March 23, 2011)");

        roseInformationText.Add("Emily Carr was a Canadian artist and writer who was mainly inspired by the Indigenous peoples. Her life and overcomings made her a ‘Canadian icon’. Through her work, she brought the north to the south and glimpses of the ancient culture of the indegenous peoples to the most newly arrived Europeans. (December 13, 1871 – March 2, 1945)");

        roseInformationText.Add("Michiko is the empress consort of Japan as the wife of Akihito, the current Emperor of Japan. She was the first commoner to marry into the Japanese Imperial Family. She has become the most visible and widely travelled imperial consort in Japanese history. (20 October, 1934)");

        roseInformationText.Add("Farah Pahlavi became the exiled empress of Iran after the Islamic revolution of 1979. She was married to Shah Mohammed Reza who wanted to put Iran on a Western course, but didn’t shy away from harsh repression against the opposition. As a queen she spend much of her time to charities, art and women’s rights. She now lives alternately in Paris and the US. (October 14, 1938)");

        roseInformationText.Add("Florence Nightingale was an English social reformer, statistician and the founder of modern nursing. She came to prominence during the Crimean War, where she was named ‘The Lady with the Lamp’ by wounded soldiers, taking care of them while making rounds at night. (May 12, 1820 – August 13, 1910)");

        roseInformationText.Add("Gertrude Jekyll was a British horticulturist, garden designer, craftswoman, photographer, writer and artist. She created over 400 gardens in the UK, Europe and the US and wrote over 1000 articles. She has been described as a premier influence in garden design. (November 29, 1843 – December 8, 1932)");

        roseInformationText.Add("Grace Darling was an English lighthouse keeper’s daughter, famed for participating in the rescue of survivors from the shipwrecked Forfarshire in 1838. The steamship ran a ground on the Farne Islands off the coast of Northumberland; nine members of her crew were saved. (November 24, 1815 – October 20, 1842)");

        roseInformationText.Add("Grace Kelly was an American film actress who became Princess of Monaco after marrying Prince Rainier III. She is listed 13th among the American Film Institute’s 25 Greates Female Stars of Classical Hollywood Cinema. (November 12, 1929 – September 14, 1982)");

        roseInformationText.Add("Jane Goodall is an English primatologist and anthropologist. Considered to be the world’s foremost expert on chimpanzees, Goodall is best known for her over 55-year study of social and family interactios of wild chimpanzees. (April 3, 1934)");

        roseInformationText.Add("Joan of Arc is considered a heroine of France. She is a martyr, a saint and military leader. She claimed to have received divine visions instructing her to support Charles VII and recover France from English domination late in the Hundred Years’ War. (January 6, 1412 – May 30, 1431)");

        roseInformationText.Add("Julia Child was an American chef, author and television personality. She is recognized for bringing French cuisine to the American public with her debut cookbook ‘Mastering the Art of French Cooking’ and her subsequent television programs. (August 15, 1912 – August 12, 2004)");

        roseInformationText.Add("Maria Callas was an American-born Greek soprano, one of the most renowned and influential opera singers of the 20th century. Her musical and dramatic talents led to her being hailed as La Divina. (December 2, 1923 – September 16, 1977)");

        roseInformationText.Add("Marie Antoinette was the last Queen of France before the French Revolution. After a two-day trial, she was convicted by the Revolutionary Tribunal of high treason and executed by guillotine on the Place de la Révolution. (November 2, 1755 – October 16, 1793)");

        roseInformationText.Add("Marilyn Monroe was an American actress, model and singer. Famous for playing comic ‘blonde bombshell’ characters, she became one of the most popular sex symbols of the 1950’s and was emblematic of the era’s attitudes towards sexuality. (June 1, 1926 – August 5, 1962)");

        roseInformationText.Add("Nefertiti was an Egyptian queen and the Great Royal Wife of Akhenaten, an Egyptian Pharaoh. She and her husband were known for a religious revolution. They reigned at what was arguably the wealthiest period of Ancient Egyptian history. (1370 BC – 1330 BC)");

        roseInformationText.Add("Octavial Hill was an English social reformer, whose main concern was the welfare of the inhabitants of cities, especially London. She was a moving force behind the development of social housing. Hill believed in self-reliance and made it a key part of her housing system that she knew the tenants personally and encouraged them tob etter themselves. (December 3, 1838 – August 13, 1912)");

        roseInformationText.Add("Oprah Winfrey is an American media executive, talk show host, actress, producer and philanthropist. In 2009 she introduced the rose called ‘The Legends’ in honor of 25 African-American women leaders and pioneers. (January 29, 1954)");

        roseInformationText.Add("Pearl Mae Bailey was an American actress and singer. She received the Screen Actors Guild Life Achievement Award and the Presidential Medal of Freedom. (March 29, 1918 – August 17, 1990)");

        roseInformationText.Add("Rosamund Clifford, often called 'The Fair Rosamund' or the 'Rose of the World', was famed for her beauty and was a mistress of King Henry II of England, famous in English folklore. (before 1150 – c. 1176)");

        roseInformationText.Add("Roseann O'Donnell is an American comedian, actress, author, and television personality. She has been a magazine editor and continues to be a celebrity blogger, a lesbian rights activist, a television producer, and a collaborative partner in the LGBT family vacation company, R Family Vacations. (March 21, 1962) ");

        roseInformationText.Add("Sirikit is the queen mother of Thailand. She was the queen consort of King Bhumibol Adulyadej and is the mother of King Vajiralongkorn. Sirikit was appointed queen regent in 1956, when the king entered the Buddhist monkhood for a period of time. She performed her duties so well that she was officially named the Regent of Thailand. (August 12, 1932)");

        roseInformationText.Add("Sonia Rykiel was a French fashion designer and writer. In 1962, unable to find something to wear during her pregnancy, she designed a sweater, which incorporated high cut arm holes and a shrunken fit to cling to the body. The practical and modern style led to orders from her friends and became known as the Poor Boy Sweater. (May 25, 1930 – August 25, 2016)");

        roseInformationText.Add("Whoopie Goldberg is an American actress, comedienne, author and television host. She has been nominated for 13 Emmy Awards and is one of the few entertainers to have won an Emmy Award, a Grammy Award, an Academy Award and a Tony Award. Her high-profile support fort he LGBT rights and AIDS activism dates from the 1987 March on Washington. (November 13, 1955)");
    }

    /// <summary>
    /// Marks the start of a press on this object; Update then reads the actual mouse movement.
    /// </summary>
    public void OnPointerDown (PointerEventData eventData) {
        wheelButtonClicked = true;
    }

    /// <summary>
    /// Ends the press; turn itself is cleared separately in Update on mouse release.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {
        wheelButtonClicked = false;
    }
    /// <summary>
    /// Order each frame: unlock slots, block turning when the menu is folded, work out turn from
    /// the drag, apply torque, then update the rose panel.
    /// </summary>
    void Update() {
        #region SeedUnlock
        // Compares SeedCombinations.result with every index below seedSprites.Count, so a result
        // that is negative or too large unlocks nothing.
        for (int i = 0; i < seedSprites.Count; i++) {
            if (Camera.main.GetComponent<SeedCombinations>().result == i) {
                seedButtons[i].transform.GetChild(0).transform.GetComponent<Image>().sprite = seedSprites[i];
                seedButtons[i].transform.GetChild(0).transform.GetComponent<Button>().enabled = true;
                // The same result matches on every frame, so the index is added again each time
                // and Distinct keeps only one copy.
                unlockedSeeds.Add(i);
                unlockedSeeds = unlockedSeeds.Distinct().ToList();
            }
        }
        // Applies the unlocked look again to every unlocked slot each frame, which also restores a
        // slot that something else has reset.
        for (int i = 0; i < unlockedSeeds.Count; i++) {
            seedButtons[unlockedSeeds[i]].transform.GetChild(0).transform.GetComponent<Image>().sprite = seedSprites[unlockedSeeds[i]];
            seedButtons[unlockedSeeds[i]].transform.GetChild(0).transform.GetComponent<Button>().enabled = true;
        }
        #endregion
        // When the menu is not unfolded, turning is disabled even if the pointer is still held on
        // the wheel.
        if (!UIMenuButton.GetComponent<UI_Menu>().menuUnfold) {
            wheelButtonClicked = false;
        }
        if (wheelButtonClicked) {            
            //Mouse al? basildiginda ve tutuldugunda tekere d?nme eylemi gerceklesiyor
            if (Input.GetMouseButtonDown(0)) {
                // The press frame only records the start position, so turn is not recomputed on
                // that frame.
                lastPos = Input.mousePosition;
            }
            else if (Input.GetMouseButton(0)) {

                // Movement since the last frame, not since the press, because lastPos is updated
                // at the end of each drag frame.
                delta = Input.mousePosition - lastPos;

                // Picks the formula by screen quadrant. Both top quadrants use -X*|delta| + Y,
                // bottom-left uses X*|delta| - Y and bottom-right uses X*|delta| + Y. A pointer
                // exactly on the horizontal centre line matches no case, so turn keeps its last
                // value.
                if (Input.mousePosition.x < screenWidth / 2) {
                    if (Input.mousePosition.y > screenHeight / 2) {
                        turn = (delta.magnitude * -Input.GetAxis("Mouse X") + Input.GetAxis("Mouse Y"));
                    }
                }
                if (Input.mousePosition.x < screenWidth / 2) {
                    if (Input.mousePosition.y < screenHeight / 2) {
                        turn = (delta.magnitude * Input.GetAxis("Mouse X") - Input.GetAxis("Mouse Y"));
                    }
                }
                if (Input.mousePosition.x >= screenWidth / 2) {
                    if (Input.mousePosition.y > screenHeight / 2) {
                        turn = (delta.magnitude * -Input.GetAxis("Mouse X") + Input.GetAxis("Mouse Y"));
                    }
                }
                // Example in the bottom-right quadrant: delta (3, 4) has length 5, so with Mouse X
                // 0.5 and Mouse Y 0.2 the turn is 5 * 0.5 + 0.2 = 2.7.
                if (Input.mousePosition.x >= screenWidth / 2) {
                    if (Input.mousePosition.y < screenHeight / 2) {
                        turn = (delta.magnitude * Input.GetAxis("Mouse X") + Input.GetAxis("Mouse Y"));
                    }
                }
                // Saves this frame's position so the next frame's delta is measured from here.
                lastPos = Input.mousePosition;
            }
        }
        // Checked outside the drag block so any release zeroes turn. If the menu folds mid-drag,
        // the last turn keeps being applied until the mouse button is released.
        if (Input.GetMouseButtonUp(0)) {
            turn = 0f;
        }
        // Torque is applied every frame along this component's forward axis; while turn is 0 it
        // adds nothing and the wheel keeps its current spin.
        rb.AddTorque(transform.forward * torque * turn);


        // Runs every frame while the flag is set, so the panel keeps showing the chosen slot and
        // hides letterText until something else changes the flags.
        if (seedButtonClicked) {
            for (int i = 0; i < seedButtons.Count; i++) {
                // The slots are separate instances, so IndexOf returns i and this matches only the
                // slot whose index equals clickedSeedNumber.
                if (clickedSeedNumber == seedButtons.IndexOf(seedButtons[i])) {
                    // Opaque white shows the sprite in its own colours, undoing the transparent
                    // colour set by the info view.
                    rose.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    rose.GetComponent<Image>().sprite = roseSprites[i];
                    // Needs roseSprites and roseInformationText to both have an entry at this
                    // index, or the lookup throws.
                    roseDescription.GetComponent<Text>().text = roseInformationText[i];
                    letterText.SetActive(false);

                }
            }
        }
        // Applied after the seed branch, so on a frame where both flags are set the panel ends up
        // cleared with letterText shown.
        if (infoButtonClicked) {
            // Alpha 0 together with a null sprite hides the rose image, and the description text
            // is emptied.
            rose.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            rose.GetComponent<Image>().sprite = null;
            roseDescription.GetComponent<Text>().text = null;
            letterText.SetActive(true);
        }

    }

}
