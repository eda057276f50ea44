/*
 * Shows a randomly picked hint or trivia line in the UI Text on the same GameObject, and replaces
 * it once more than ten seconds have passed since the last pick. newHint draws a number from 1 to
 * 259 and steps it off the number that Start loaded from PlayerPrefs. In the pool room it forces
 * the number into 145 to 152 instead. It then maps the number to a string through a switch and
 * saves the number back to PlayerPrefs. The current number, the loaded previous number and the
 * time of the last pick are static, so all instances share one clock and one saved value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintTextScript : MonoBehaviour {

    /// <summary>
    /// Number chosen by the latest newHint call, after the repeat step and the room override. It is
    /// 1 to 259 in general and 145 to 152 in the pool room. This is the value written to
    /// PlayerPrefs.
    /// </summary>
    public static int hintNum;
    /// <summary>
    /// Holds the number saved by an earlier newHint call, as of the last Start. newHint reads it
    /// but never updates it, so within a session every draw is compared only with that startup
    /// value. Its default is 0, which no draw produces.
    /// </summary>
    public static int prevhintNum;
    /// <summary>
    /// Time.time of the last newHint call, shared by every instance. When several are active,
    /// whichever Update first sees more than ten seconds elapsed refreshes its own text and resets
    /// the clock for all. Instances updated later in that frame keep their old text until the next
    /// cycle.
    /// </summary>
    static float lastHintTime = 0;

    /// <summary>
    /// Order matters here: the saved number must be loaded before newHint runs. Otherwise the first
    /// hint of the session could not be checked against the one shown last.
    /// </summary>
    void Start () {
        // GetInt returns 0 when the key has never been set, as on a first launch. Draws start at
        // 1, so in that case the repeat check never fires.
        prevhintNum = PlayerPrefs.GetInt ("hintNum");
        // Needs a Text component on the same GameObject. The call also stamps lastHintTime, which
        // starts the ten-second wait.
        GetComponent<Text> ().text = HintTextScript.newHint ();
    }

    // Update is called once per frame
    void Update () {
        // The test is strictly greater than 10 seconds, so the refresh fires on the first frame
        // past the mark. newHint resets lastHintTime, so the test is false again from the next
        // frame.
        if (Time.time - lastHintTime > 10) {
            // Each refresh also rewrites the saved PlayerPrefs value, so the next Start compares
            // against the hint most recently shown.
            GetComponent<Text> ().text = HintTextScript.newHint ();
        }
    }

    /// <summary>
    /// Picks a number, maps it to text and saves it. Besides returning the string it changes shared
    /// state: lastHintTime, hintNum and the PlayerPrefs key. It is static, so code without an
    /// instance can call it, and each call restarts the refresh clock for every instance.
    /// </summary>
    public static string newHint () {
        // Stamped before the draw, so any caller, Start included, pushes the next automatic
        // refresh ten seconds out.
        lastHintTime = Time.time;
        // Unity's integer Random.Range excludes its upper bound, so this yields 1 through 259, one
        // value for each case of the switch below.
        hintNum = Random.Range (1, 260);
        // Steps to the next number instead of redrawing. Worked example: with prevhintNum 40, a
        // draw of 40 becomes 41. So 41 has about a 2-in-259 chance per pick and 40 has none.
        if (hintNum == prevhintNum) {
            hintNum++;
            // Wraps past the last case. With prevhintNum 259, a draw of 259 becomes 260 on the
            // line above and then 1 here.
            if (hintNum > 259) {
                hintNum = 1;
            }
        }
        // Compares against a static string exactly, so a different spelling or casing falls
        // through to the general draw. The override runs after the repeat step and discards its
        // result, so pool-room numbers are not compared with prevhintNum.
        if (GlobalScript.roomSelected == "PoolRoom") {
            // The upper bound is excluded again, giving 145 through 152: eight cases, each with a
            // 1-in-8 chance. Case 153 lies outside this range.
            hintNum = Random.Range (145, 153);
        }

        // Only kept if no case matches. Every number the draws above can produce has a case, so
        // the switch always assigns retVal.
        string retVal = "Longer swipes are easier to control";
        // One case per number from 1 to 259. Outside the pool room each case comes up on roughly 1
        // in 259 picks, apart from the shift the repeat step causes.
        switch (hintNum) {
            // Same text as the starting value of retVal. This number is also where the wrap above
            // lands when the saved number is 259.
            case 1:
                retVal = "Longer swipes are easier to control";
                break;

            case 2:
                retVal = "Check out \"Get Coins\" for more coins";
                break;

            // Cases 3, 4, 13, 14 and 15 send the player to menu logos and links. Like every number
            // below 145 or above 152, they are only drawn when the selected room is not the pool
            // room.
            case 3:
                retVal = "Tap on Harborlight logo on menu for more info";
                break;

            case 4:
                retVal = "Tap SelraTia logo on menu for more info";
                break;

            case 5:
                retVal = "Check out your Stats to see how you are doing";
                break;

            case 6:
                retVal = "Unlock new flippables with more coins";
                break;

            case 7:
                retVal = "More tables coming soon!";
                break;

            case 8:
                retVal = "More objects coming soon!";
                break;

            // Swipe tips are spread over cases 1, 9, 10, 31, 35, 42, 43 and 71. That is eight
            // cases, so one of them shows on about 8 in 259 general picks, roughly one refresh in
            // 32.
            case 9:
                retVal = "Faster swipe = more power";
                break;

            case 10:
                retVal = "Slow swipe = less power";
                break;

            case 11:
                retVal = "Tap on Select Object on menu for more objects";
                break;

            case 12:
                retVal = "Tap on arrows on menu for more objects";
                break;

            case 13:
                retVal = "Earn coins by checking out Harborlight links!";
                break;

            case 14:
                retVal = "Earn coins by checking out SelraTia links";
                break;

            // Same text as case 14, so this line appears with about twice the chance of a
            // single-case hint, roughly 2 in 259.
            case 15:
                retVal = "Earn coins by checking out SelraTia links";
                break;

            case 16:
                retVal = "Goto Stats to see where you stack up on the leaderboards";
                break;

            case 17:
                retVal = "Goto Stats to see your list of achievements";
                break;

            case 18:
                retVal = "Flip it!  . . . . . . Flip it good!";
                break;

            case 19:
                retVal = "Keep trying!  Each object has a 'trick' to get it to flip.";
                break;

            case 20:
                retVal = "Please leave app review!";
                break;

            case 21:
                retVal = "Please email comments to feedback@flipstudio.example.  All feedback welcome";
                break;

            case 22:
                retVal = "Got kids?  Check out other apps from SelraTia.";
                break;

            case 23:
                retVal = "Know a child that is learning to write?  Check out ScribbleCards app for help!";
                break;

            case 24:
                retVal = "Know a child that is learning to read?  Check out Flick Cards app for help!";
                break;

            case 25:
                retVal = "Have you unlocked the LOG yet?  No?  Well get to it then!";
                break;

            case 26:
                retVal = "Have and idea for something to flip?  Send ideas to feedback@flipstudio.example";
                break;

            case 27:
                retVal = "Have and idea for new table/room?  Send ideas to feedback@flipstudio.example";
                break;

            case 28:
                retVal = "Mute/Unmute sound by touching speaker on bottom of menu";
                break;

            case 29:
                retVal = "Tap music player to start/stop/skip tracks";
                break;

            case 30:
                retVal = "What did the cup say to the table?";
                break;

            case 31:
                retVal = "Short swipes are harder to control";
                break;

            case 32:
                retVal = "'Flip It Time' slows time so you can savor the flip";
                break;

            case 33:
                retVal = "Flip it dial shows how close you are to the flip";
                break;

            case 34:
                retVal = "If a cup flips in the woods and no one is there to see it, does it make a sound?";
                break;

            case 35:
                retVal = "Try shorter/longer or faster/slower swipes";
                break;

            case 36:
                retVal = "Why did the cup cross the road?";
                break;

            case 37:
                retVal = "What do you call someone who illegally transports cups?  A s-mug-gler!";
                break;

            case 38:
                retVal = "What do you call a sad mug?  A depresso";
                break;

            case 39:
                retVal = "Out loud, spell I cup";
                break;

            case 40:
                retVal = "Say LETTUCE and spell cup";
                break;

            case 41:
                retVal = "What does a teabag do when it is tired?  It seeps";
                break;

            case 42:
                retVal = "Longer swipe = more power";
                break;

            case 43:
                retVal = "Shorter swipe = less power";
                break;

            case 44:
                retVal = "Whoa . . oh . oh . . oh.  Ya almost had it!";
                break;

            case 45:
                retVal = "The harder it is to flip, the bigger reward!";
                break;

            case 46:
                retVal = "Don't have time to wait for bad flip to finish?  Cancel it.";
                break;

            // Cases 47 to 57 describe saving and login for each login type. The strings are fixed,
            // so every player sees all of them, whatever login they actually use.
            case 47:
                retVal = "Device Login - Be sure to enter your user name to show up on leaderboards";
                break;

            case 48:
                retVal = "Device Login - your save game only works on that device";
                break;

            case 49:
                retVal = "Custom Login - works across devices logged into that account";
                break;

            case 50:
                retVal = "Knock other objects off table for bonus";
                break;

            case 51:
                retVal = "Touch objects on Stats screen to see them spin";
                break;

            case 52:
                retVal = "Facebook Login - your save game works across devices logged into that account";
                break;

            // Augmented reality tips sit at 53 and 77 to 80, with AR trivia at 249 to 254. Nothing
            // here checks whether the device supports AR before showing them.
            case 53:
                retVal = "Augmented Reality - stand back from table for better scan";
                break;

            case 54:
                retVal = "Amazon Login - your save game works across devices logged into that account";
                break;

            case 55:
                retVal = "Game Center (apple id) Login - your save game works across devices logged into that account";
                break;

            case 56:
                retVal = "Custom Login - Don't forget your password";
                break;

            case 57:
                retVal = "Custom Login - email feedback@flipstudio.example if you have login problems";
                break;

            // Cases 58 to 63 and 141 to 142 promise coin rewards. This method only returns text
            // and grants nothing.
            case 58:
                retVal = "Friend SelraTia on FB for 1000 free flipcoins! (email feedback@flipstudio.example for reward)";
                break;

            case 59:
                retVal = "Follow SelraTia on Instagram for 1000 free flipcoins! (email feedback@flipstudio.example for reward)";
                break;

            case 60:
                retVal = "Connect to SelraTia on LinkedIn for 1000 free flipcoins! (email feedback@flipstudio.example for reward)";
                break;

            case 61:
                retVal = "Send a pic of yourself at a Harborlight concert for 2000 free flipcoins! (to feedback@flipstudio.example)";
                break;

            case 62:
                retVal = "Tag SelraTia on social media when you are at a Harborlight concert for 2000 free flipcoins!";
                break;

            case 63:
                retVal = "Get a friend to install FlipIt and get 2000 free flipcoins! (email feedback@flipstudio.example for reward)";
                break;

            // Cases 64 to 69 and 72 state bonus multipliers as fixed text. If the multipliers
            // change, these strings must be edited by hand to stay accurate.
            case 64:
                retVal = "Big rewards from In A Row bonuses!";
                break;

            case 65:
                retVal = "Some In A Row bonuses are bigger than 2x!";
                break;

            case 66:
                retVal = "In A Row Reward for flipping Discus Statue is 2x!";
                break;

            case 67:
                retVal = "In A Row Reward for flipping Teapot is 3x!";
                break;

            case 68:
                retVal = "In A Row Reward for flipping the mighty stump is 5x!";
                break;

            case 69:
                retVal = "Get quick coins from In A Row bonuses!";
                break;

            case 70:
                retVal = "Can you knock the ping pong ball off the table?";
                break;

            case 71:
                retVal = "You can swipe up or down to flip";
                break;

            case 72:
                retVal = "In A Row Reward coin may hinder your flip!  Wait for it to fall away.";
                break;

            case 73:
                retVal = "Reward coins may hinder your flip!  Wait for it to fall away.";
                break;

            // From here on most cases are trivia, grouped by object or theme in runs of
            // consecutive numbers. The draw is uniform, so a theme's share of picks equals its run
            // length over 259.
            case 74:
                retVal = "Discobolus - the original Greek bronze by Myron is lost but the work is known through numerous Roman copies";
                break;

            case 75:
                retVal = "Discobolus - was completed at the start of the Classical Period, figuring a youthful ancient Greek athlete throwing discus";
                break;

            case 76:
                retVal = "Harborlight's first album is out!  Visit their social media pages for more info.";
                break;

            case 77:
                retVal = "Augmented Reality - give it some time to scan the scene";
                break;

            case 78:
                retVal = "Augmented Reality - only newer phones are supported at this time";
                break;

            case 79:
                retVal = "Augmented Reality - make sure the surfaces are clear of clutter when scanning";
                break;

            case 80:
                retVal = "Augmented Reality - clean tables scan easier";
                break;

            // Teapot facts span 81 to 90 and again 143 to 144, so a theme need not be contiguous.
            // What matters is that each number from 1 to 259 keeps exactly one case.
            case 81:
                retVal = "A teapot is a container used to make and serve beverages, most commonly tea.";
                break;

            case 82:
                retVal = "Three main parts to a teapot – the body, which contains the beverage; the handle, to hold the pot; and the spout, to pour the beverage";
                break;

            case 83:
                retVal = "Tea made using a teapot is often done by inserting teabags and boiling water is added, then steeped for a few minutes, and then poured into a teacup";
                break;

            case 84:
                retVal = "In the history of the Yixing area in China it is believed that in the early to mid 1300s a Chinese potter from the area was the first to have invented the teapot.";
                break;

            case 85:
                retVal = "Teapots were exported from China to Europe by the late 1600s";
                break;

            case 86:
                retVal = "Teapots may have separate fabric coverings that serve the purpose of trapping the heat of the liquid to keep the brew hot and are named ‘tea cosies’ or ‘tea warmers’.";
                break;

            case 87:
                retVal = "Most modern teapots have a body of either a rounded shape or a pear-shape and some are more ornamental or decorative in nature, while others are simple and practical";
                break;

            case 88:
                retVal = "The colour of teapots can vary greatly and they can feature intricate artwork and other decorative elements.";
                break;

            case 89:
                retVal = "A teapot is the traditional method of making tea. Teabags placed in a mug or teacup have made the pot somewhat redundant as they are more easily transportable and less bulky.";
                break;

            case 90:
                retVal = "Interesting and decorative teapots are often collected by enthusiasts, and it is said that the largest collection in the world in 2007 was owned by Tang Yu, from Quanzhou in China, with a total of 30,000.";
                break;

            // The cup run covers 91 to 96. Six cases make about 6 in 259 general picks, so at one
            // refresh per ten seconds a cup fact appears roughly every seven minutes on average.
            case 91:
                retVal = "The red solo cup was first introduced in the 1970s.";
                break;

            case 92:
                retVal = "The red solo cup didn't originally have grips or a square bottom. Those features were implemented to make them more stable.";
                break;

            case 93:
                retVal = "The solo cup lines aren't measurements. It's a coincidence that the lines are approximate liquid measuring guidelines.";
                break;

            case 94:
                retVal = "Although the cups come in other colors, about 60 percent of the cups sold are red, according to Slate.";
                break;

            case 95:
                retVal = "Solo cups are made from No. 6 thermoplastic polystyrene, a moldable plastic that's cheap to produce but also one of the more difficult plastics to recycle.";
                break;

            case 96:
                retVal = "Solo cups are top-rack dishwasher safe and can be used many times over.";
                break;

            // Strings from here on include curly quotes, dashes and other non-ASCII characters.
            // The source file must be saved in an encoding that keeps them, or they will display
            // garbled.
            case 97:
                retVal = "The earliest reference to “dog biscuits” in the Oxford English Dictionary refers to “An advertisement of dog biscuits manufactured by Mr Smith of Maidenhead” in 1823. ";
                break;

            case 98:
                retVal = "The term “dog biscuit” in 1925 was military slang for army mattresses. ";
                break;

            case 99:
                retVal = "Before we had dog biscuits, “dog’s bread” was an expression used for canine snacks.";
                break;

            case 100:
                retVal = "In the late 1820s, Mr Smith of Maidenhead was reported to make five tons of dog biscuits a week.";
                break;

            case 101:
                retVal = "The first to market dog biscuits worldwide was James Pratt, an electrical and lightning rod salesman of Ohio around 1860. ";
                break;

            case 102:
                retVal = "The European Patent Register of worldwide patents includes 76 dog biscuit related patents";
                break;

            case 103:
                retVal = "A record dog biscuit was made in the USA in 2011. It was 19ft long, 3.8ft wide and weighed 617lb";
                break;

            // Wine facts fill 104 to 107, four cases or about one general pick in 65.
            case 104:
                retVal = "A standard glass of white wine will have 110 calories. Exact same is present in a glass of dry red wine.";
                break;

            case 105:
                retVal = "Traditionally, the method of storing wine was to keep the bottle on its side. The wine stayed in contact with the cork and thereby prevented the cork from drying up.";
                break;

            case 106:
                retVal = "In ancient world, wine was carried in what is known as Wineskins. Wineskins were made of animal skin, especially pig skin";
                break;

            case 107:
                retVal = "When it comes to all fruit crops in world, wine grapes take the number one spot in terms of total acres of plantation.";
                break;

            // Cases 108 to 111 are traffic-cone facts. Like all trivia here, they are plain
            // literals with no lookup or localisation behind them.
            case 108:
                retVal = "Traffic cones are most widely used as a temporary structure to warn of hazards, to mark lanes for traffic on roads or parking";
                break;

            case 109:
                retVal = "It would take 5748 small size highwayman traffic cones, base to base to form a row a mile long.";
                break;

            case 110:
                retVal = "To reach the summit of London’s tallest building, The Shard, it would require a stack of 618 500mm traffic cones base to tip";
                break;

            case 111:
                retVal = "An average adult male African bush elephant weighs 5500kg, that’s the same as 2200 small traffic cones! ";
                break;

            // Tree facts fill 112 to 115. Editing one text changes nothing else, since each number
            // maps to exactly one string.
            case 112:
                retVal = "Trees are the longest living organisms on Earth, and never die of old age";
                break;

            case 113:
                retVal = "Strategically planting trees and shrubs can save you up to 25 percent on your energy bills";
                break;

            case 114:
                retVal = "Pine cones have genders. Male pine cones shed pollen and female pine cones make seeds.";
                break;

            case 115:
                retVal = "The \"knock on wood\" tradition comes from a time when primitive pagans used to tap or knock on trees to summon the protective spirits that resided in them.";
                break;

            // Battery facts run 116 to 120. A five-case run like this shows on about 5 in 259
            // picks, roughly one refresh in 52.
            case 116:
                retVal = "It was Thomas Edison who developed the first alkaline storage battery in 1914. ";
                break;

            case 117:
                retVal = "Duracell, the battery-maker, built parts of its new international headquarters using materials from its own waste.";
                break;

            case 118:
                retVal = "Buzz Lightyear from Toy Story runs on Buy 'N' Large batteries—Buy 'N' Large is the evil corporation from Pixar's film Wally.";
                break;

            case 119:
                retVal = "More than 100 toxic gases are released by the lithium batteries found in products like smartphones and tablets when they get too hot.";
                break;

            case 120:
                retVal = "It would take 120,380 AA batteries to power a lightsaber.";
                break;

            // Postal facts fill 121 to 124, then bottled water follows at 125 to 128.
            case 121:
                retVal = "The USPS delivers mail to 155 million addresses across the country as well as throughout our territories";
                break;

            case 122:
                retVal = "The most common street address that the post office delivers to is Main Street.";
                break;

            case 123:
                retVal = "The post office employs 7.5 million people around the country.";
                break;

            case 124:
                retVal = "The United States Postal Service processes about 40 percent of all of the world’s mail.";
                break;

            case 125:
                retVal = "Americans consume over 8.6 billion gallons of bottled water";
                break;

            case 126:
                retVal = "Most tap water is more heavily tested and regulated than bottled water";
                break;

            case 127:
                retVal = "Plastic water bottles can take between 400 and 1,000 years to decompose";
                break;

            case 128:
                retVal = "Bottled water costs over 1,000+ times more than tap water";
                break;

            // Ketchup facts fill 129 to 132 and chip facts 133 to 136. Each four-case run gets
            // about 4 in 259 of general picks.
            case 129:
                retVal = "Though ketchup today uses tomato as a base, early versions did not. They were made from anchovies, shallots, oysters, lemons, or walnuts.";
                break;

            case 130:
                retVal = "The earliest versions of ketchup used only two basic flavors, combining the salty and the bitter. ";
                break;

            case 131:
                retVal = "Most of the world’s ketchup is currently produced by Heinz, Hunt, and Del Monte, with Heinz the top brand worldwide.";
                break;

            case 132:
                retVal = "Ketchup once was mainly an ingredient in foods like pies and more complex sauces, and was used to flavor fish, meat, and poultry";
                break;

            case 133:
                retVal = "The World’s Largest Bag Of Chips Weighed More Than A Small Car";
                break;

            case 134:
                retVal = "One Engineer Spent Six Years Studying The Crunchiness Of Chips";
                break;

            case 135:
                retVal = "Potato Chips Briefly Went Extinct During World War II";
                break;

            case 136:
                retVal = "The Earliest Printed Reference To The Potato Chip Is In Charles Dickens’ Novel, “A Tale of Two Cities” (1859)";
                break;

            // Light facts are at 137 and 138, and highlighter facts at 139 and 140. A two-case
            // topic shows on roughly one refresh in 130.
            case 137:
                retVal = "It was not until the nineteenth century that electricity was harnessed to create light";
                break;

            case 138:
                retVal = "The modern battery powered flashlight was created in 1898 by Joshua Lionel Cowen, the original owner of the American Eveready Battery Company.";
                break;

            case 139:
                retVal = "In 1978, Dennison Company, today’s Avery Dennison Corporation bought Carter’s Ink and started making highlighters with fluorescent colors";
                break;

            case 140:
                retVal = "At first highlighters were not embraced by people who preferred pens. Manufacturers started selling dual highlighter/pen which helped to break the ice.";
                break;

            // Screenshot reward prompts sit at 141 and 142, separate from the other AR lines at
            // 53, 77 to 80 and 249 to 254.
            case 141:
                retVal = "Send your best augmented reality screenshots to feedback@flipstudio.example for free flipcoins!";
                break;

            case 142:
                retVal = "Tag SelraTia on social media with your best augmented reality screenshots for free flipcoins";
                break;

            case 143:
                retVal = "A teapot is a container generally made of steel, ceramic or glass, while bronze and other metals have been commonly used in the past.";
                break;

            case 144:
                retVal = "In the 1700s Europeans were successful in creating their own pots after much trial and error with inferior porcelain.";
                break;

            // First of the eight pool-room cases, 145 to 152. In other rooms these numbers can
            // still come from the general 1 to 259 draw.
            case 145:
                retVal = "Fortuna was the Greek goddess of luck";
                break;

            case 146:
                retVal = "Sheep knuckle bones were used by the Greeks as dice";
                break;

            case 147:
                retVal = "Dice is a Latin word means gathering of data";
                break;

            case 148:
                retVal = "The oldest dice ever were found in what is now Iran";
                break;

            // Cases 149 and 150 state the dice win and loss rule as text only. This method decides
            // no outcome, so a rule change needs these strings updated to match.
            case 149:
                retVal = "If the die ends up red then it's a loss";
                break;

            case 150:
                retVal = "If the die doesn't end up red then it's a win";
                break;

            case 151:
                retVal = "In a row bonus with dice adds 50% to reward!";
                break;

            // Last number the pool-room draw can return, since the exclusive bound there is 153.
            case 152:
                retVal = "Rolling dice off the table is sloppy dice and losses 10";
                break;

            // Just past the pool-room range, so only the general draw in other rooms reaches it.
            case 153:
                retVal = "Basic Goal: Flip object 180 degrees to get reward";
                break;

            // Satellite facts run 154 to 158, a five-case block like several that follow.
            case 154:
                retVal = "Sputnik 1 was about the size of a beach ball";
                break;

            case 155:
                retVal = "Sputnik 1 took about 98 minutes to orbit the earth";
                break;

            case 156:
                retVal = "In 2009 two communications satellites from the US and Russia collided.";
                break;

            case 157:
                retVal = "Geostationary satellites orbit the equator at the speed of the Earth’s rotation so seem not to move.";
                break;

            case 158:
                retVal = "Polar satellites’ orbits pass over the poles so scan the whole Earth as it rotates beneath them.";
                break;

            // Table tennis facts fill 159 to 163.
            case 159:
                retVal = "Table tennis was inventer in the late 1880s in England";
                break;

            case 160:
                retVal = "Table Tennis is the most popular indoor sport in the world";
                break;

            case 161:
                retVal = "Table Tennis is most popular in Asia";
                break;

            case 162:
                retVal = "The greatest player in ping pong history isn't Chinese";
                break;

            case 163:
                retVal = "Ping pong games were used in diplomacy in the 1970s";
                break;

            // Arch facts fill 164 to 168, then rainbow facts follow at 169 to 173. Two adjacent
            // five-case blocks give an arc-themed line on about 10 in 259 picks.
            case 164:
                retVal = "The Gateway Arch is the largest arch in the world";
                break;

            case 165:
                retVal = "The Gateway Arch is just as wide as it is tall";
                break;

            case 166:
                retVal = "The Gateway Arch is 630 feet tall";
                break;

            case 167:
                retVal = "The Gateway Arch was completed in 1965";
                break;

            case 168:
                retVal = "To climb to the top of the arch by foot, you would have to take 1,076 steps";
                break;

            case 169:
                retVal = "A rainbow arch is a 42-degree angle starting from the direction opposite from the sun";
                break;

            case 170:
                retVal = "Moonbows rainbows occur when the moon’s light reflects through the raindrop";
                break;

            case 171:
                retVal = "You cannot touch a rainbow as it has no physical appearance";
                break;

            case 172:
                retVal = "According to Greek mythology, the rainbow is a bridge between heaven and earth";
                break;

            case 173:
                retVal = "The ancient people of Serbia believed that the rainbow was the Storm God’s bow";
                break;

            // Cyberpunk facts fill 174 to 178.
            case 174:
                retVal = "Cyberpunk is a sub-genre of science fiction that features advanced science and technology in an urban, dystopian future";
                break;

            case 175:
                retVal = "Cyberpunk began as a literary movement but has become a subcultural organism";
                break;

            case 176:
                retVal = "In 1984, William Gibson's influential debut novel Neuromancer would help solidify cyberpunk as a genre";
                break;

            case 177:
                retVal = "Cyberpunk writers tend to use elements from hardboiled detective fiction, film noir, and postmodernist prose";
                break;

            case 178:
                retVal = "The Japanese cyberpunk subgenre began in 1982 with the debut of Katsuhiro Otomo's manga series Akira";
                break;

            // Pirate facts fill 179 to 183.
            case 179:
                retVal = "Blackbeard was the most feared pirate of all";
                break;

            case 180:
                retVal = "The skull and crossbones flag at the top of a pirate ship is called a Jolly Roger";
                break;

            case 181:
                retVal = "Captain Woodes Rogers chased the pirates out of The Bahamas";
                break;

            case 182:
                retVal = "Pirates didn’t really make people walk the plank";
                break;

            case 183:
                retVal = "There were women pirates too";
                break;

            // Helicopter facts fill 184 to 188.
            case 184:
                retVal = "Some helicopters have two horizontal rotors which spin in opposite directions, allowing the helicopter to lift heavier objects.";
                break;

            case 185:
                retVal = "The first working helicopter is believed to have been the Focke-Wulf Fw 61, first flown in 1936.";
                break;

            case 186:
                retVal = "The longest distance traveled in a helicopter without landing is 3562 km (2213 miles)";
                break;

            case 187:
                retVal = "Helicopters are sometimes called choppers.";
                break;

            case 188:
                retVal = "Hovering can be the most difficult skill when flying a helicopter. Constant control is required to offset gusty air created by the helicopter.";
                break;

            // Domino facts fill 189 to 193. The missing blank lines between these cases have no
            // effect on behaviour.
            case 189:
                retVal = "Dominoes were first documented in China between 12 and 13 century AD";
                break;
            case 190:
                retVal = "The most common sets of dominoes are known as ‘double six’ or ‘double nine’, which have 28 and 55 tiles respectively";
                break;
            case 191:
                retVal = "Chinese dominoes were originally made to represent all the possible throws of  two six-sided dice";
                break;
            case 192:
                retVal = "Arrangements of millions of dominoes have been made that have taken many minutes, even hours to fall";
                break;
            case 193:
                retVal = "Many different domino sets have been used for centuries in various parts of the world to play a variety of domino games";
                break;

            // Car facts fill 194 to 198.
            case 194:
                retVal = "Ferrari has a policy of producing 14 cars per day.";
                break;

            case 195:
                retVal = "The “New Car Smell” may be something you treasure. But it is really unhealthy to breathe it for a long time. This is because it is produced up of miscellaneous volatile aggregates.";
                break;

            case 196:
                retVal = "Benz was the prime most car organization up for trade in 1887.";
                break;

            case 197:
                retVal = "The highest speed of a car in the 1769 year, was about 4km/hr.";
                break;

            case 198:
                retVal = "An estimate states that over 150,000 drivers in one year end up putting the incorrect sort of fuel in their respective cars";
                break;

            // Library facts fill 199 to 203.
            case 199:
                retVal = "The smallest library in the world has appeared on the streets of New York City – and it has space for just one reader at a time";
                break;

            case 200:
                retVal = "The world’s oldest library is the oldest continually running library in the world is at the St. Catherine’s Monastery in the Sinai, Egypt";
                break;

            case 201:
                retVal = "The highest library according to Guinness World Records is the library on the 60th floor of the JW Marriott Hotel at Tomorrow Square in Shanghai, China, is situated at 230.9 m (757 ft 6 in) above street level";
                break;

            case 202:
                retVal = "The first recorded librarian was Zenodotus (Ζηνόδοτος) of Ephesus, holding that post from the end of Ptolemy I’s reign";
                break;

            case 203:
                retVal = "The first Bookmobile (mobile library) – The British Workman reported in 1857a perambulating library operating in a circle of eight villages in Cumbria";
                break;

            // Toy car facts are at 204 and 205.
            case 204:
                retVal = "In 1952, little Anne Odell’s school restricted students to toys no bigger than a 'matchbox'";
                break;

            case 205:
                retVal = "Hot Wheels were the brainchild of Elliot Handler, whose wife created Barbie";
                break;

            case 206:
                retVal = "";
                break;

            case 207:
                retVal = "";
                break;

            case 208:
                retVal = "";
                break;

            // Kitchen tips fill 209 to 213.
            case 209:
                retVal = "To avoid teary eyes when cutting onions, cut them under cold running water or briefly place them in the freezer before cutting.";
                break;

            case 210:
                retVal = "Fresh lemon juice will remove onion scent from hands.";
                break;

            case 211:
                retVal = "Instead of folding nuts into brownie batter, sprinkle on top of batter before baking. This keeps the nuts crunchy instead of soggy.";
                break;

            case 212:
                retVal = "To test if spaghetti is done, throw one piece at the wall or ceiling. If it sticks then it is done.";
                break;

            case 213:
                retVal = "To prevent pasta from boiling over, place a wooden spoon or fork across the top of the pot while the pasta is boiling.";
                break;

            // Medieval facts fill 214 to 218.
            case 214:
                retVal = "There was an appreciation of colour in the medieval period very similar to modern enjoyment of bright and colourful things";
                break;

            case 215:
                retVal = "The medieval English did not only speak English – they used French, Latin and Hebrew, as well as other languages";
                break;

            case 216:
                retVal = "Clean water was important in the medieval period – for hygiene, for food preparation, and for drinking";
                break;

            case 217:
                retVal = "In medieval times, animals could be tried and convicted for crimes, and if found guilty sentenced to death";
                break;

            case 218:
                retVal = "The population of London went up 500% between the 12th and 14th centuries";
                break;

            // Gear facts fill 219 to 223.
            case 219:
                retVal = "The first gears were wooden and had wooden teeth. They were used in watermills, windmills etc";
                break;

            case 220:
                retVal = "The gears used in car are called helical";
                break;

            case 221:
                retVal = "Gears are used to generate more speed or power or transmit power from one part of a machine to another part";
                break;

            case 222:
                retVal = "Not all gears are in circular shape. A few of them have a shape of cone and square as well";
                break;

            case 223:
                retVal = "A bevel gear is shaped like a right circular cone with most of its tip cut off";
                break;

            // Playground facts fill 224 to 230. At seven cases this is one of the longest runs,
            // shown on about one general pick in 37.
            case 224:
                retVal = "Swinging also enhances the sensory system and builds core strength when kids are holding onto the swing";
                break;

            case 225:
                retVal = "Playgrounds are a great place to establish social skills and get a little rowdy too";
                break;

            case 226:
                retVal = "Hakone Open-Air Sculpture ParkPod in Tokyo was knit entirely by hand";
                break;

            case 227:
                retVal = "Playgrounds are a great place for your kids to learn to share";
                break;

            case 228:
                retVal = "Psychology Today suggests that children who can learn through tactile experiences are twice as likely to retain what they have learned";
                break;

            case 229:
                retVal = "Playgrounds with diverse equipment will also teach your children about choice";
                break;

            case 230:
                retVal = "Playgrounds are a sensory smorgasbord, too, providing kids with input to stimulate their senses, which helps kids learn to regulate themselves";
                break;

            case 231:
                retVal = "The Legend of the Golden Cup - a tale for the ages!!";
                break;

            case 232:
                retVal = "This is not really a hint, but just to check to see if you are reading these.  Boogers!!";
                break;

            // The count in this text is typed in, not computed. If cases are added, it must be
            // edited along with the draw bounds.
            case 233:
                retVal = "There are over 258 'hints' to see in this app!";
                break;

            // Vinyl record facts fill 234 to 238.
            case 234:
                retVal = "A vinyl record album can also be called a phonograph record, gramophone record, record album and a record";
                break;

            case 235:
                retVal = "Vinyl records are analog recordings";
                break;

            case 236:
                retVal = "The groove in a vinyl record starts at the outer edge of the disc and ends towards the center of the disk";
                break;

            case 237:
                retVal = "The quality of the vinyl used when producing a vinyl record determines the quality and durability of the sound that is recorded on it";
                break;

            case 238:
                retVal = "Heat and sunlight can quickly warp a vinyl record";
                break;

            // Picnic facts fill 239 to 243.
            case 239:
                retVal = "The word ‘picnic’ originally stems back to 1794, exactly 100 years after ‘pique-nique’ first appeared in the French language";
                break;

            case 240:
                retVal = "In the United States of America, National Picnic Day is celebrated on April 23";
                break;

            case 241:
                retVal = "During the first half of the 19th century, there was a Picnic Society who would meet in London at the Pantheon";
                break;

            case 242:
                retVal = "One of the first accounts of picnicking comes from tales of Robin Hood. Robin, joined by his Merry Men ";
                break;

            case 243:
                retVal = "John W Bratton was the man responsible for the tune for the famous children’s song The Teddy Bear’s Picnic";
                break;

            // Crane facts fill 244 to 248.
            case 244:
                retVal = "Rough terrain cranes have been in existence for the past 30 years";
                break;

            case 245:
                retVal = "Crawler cranes, also referred to as lattice boom crawler cranes, are the largest of the cranes";
                break;

            case 246:
                retVal = "Hydraulic truck cranes, or HTC, are very popular for short term or in and out jobs";
                break;

            case 247:
                retVal = "Tower cranes are stationary and are the tallest standing of the cranes";
                break;

            case 248:
                retVal = "All Terrain cranes are mobile cranes that have the ability to travel at high speeds on public roads";
                break;

            // AR trivia fills 249 to 254, six cases or about one general pick in 43.
            case 249:
                retVal = "Augmented reality (AR) is a blend of elements of the virtual environment with the user’s environment in the real-time";
                break;

            case 250:
                retVal = "In 1957, a virtual reality machine, called Sensorama was developed by one famous cinematographer, named Morton Leonard Heilig";
                break;

            case 251:
                retVal = "Augmented reality is the real world enhanced with virtual objects where as Virtual reality is a full immersion into the virtual world";
                break;

            case 252:
                retVal = "NASA used an augmented reality dashboard for navigation of X-38";
                break;

            case 253:
                retVal = "Pokemon Go, reached the maximum peak of forty-five million daily users in July, 2016";
                break;

            case 254:
                retVal = "Augmented reality term was coined in 1990 by the researcher Tom Caudell";
                break;

            // Cases 255 to 259 form the last run, facts about the 1950s.
            case 255:
                retVal = "On January 3, 1959, Alaska became the 49th state in the USA";
                break;

            case 256:
                retVal = "The New York Yankees were in eight of the 10 MLB World Series of the 1950s, and they won six of them";
                break;

            case 257:
                retVal = "Disneyland opened in Anaheim, CA on July 17, 1955. It’s the only theme park actually designed and built under the direction of Walt Disney himself";
                break;

            case 258:
                retVal = "People got faster in the ’50s. Well, Roger Bannister became the first person on record to run one mile in less than four minutes, at least";
                break;

            // This is the highest case. To append hints, raise the exclusive bound 260 in the
            // general draw and the wrap limit 259 above together. Otherwise new cases are never
            // drawn, or are reached only through the repeat step.
            case 259:
                retVal = "The average annual salary in the US was $3,210 in 1950 and $5,010 by 1959. That equates to approximately $34,000 and $43,300 today";
                break;
        }
        // Saves the final number, including a pool-room override, so the next Start compares
        // against whatever this call produced.
        PlayerPrefs.SetInt ("hintNum", hintNum);

        // The same string goes back to every caller. The ten-second refresh only updates the
        // calling instance's Text, even though all instances share the saved number.
        return retVal;
    }

}
