/*
 * Runs a turn-based conquest game in a WPF window, with a list of seven territories, a clickable
 * map and buttons to recruit, scout, rest, attack and ally. Each action handler changes the shared
 * territories list and playerSoldiers, switches MainTabControl to a video tab, and calls UpdateUI.
 * UpdateUI rebinds the list, so each handler then puts back the selection it saved. Rest and
 * Attack also run EnemyCounterAttack, and Recruit, Rest and Attack count alliances down through
 * DecreaseAllianceTurns. Map colouring ties list positions 0 to 6 to seven map shapes, so the
 * territory order built in the constructor must match SetOwnedColor, SetAlliedColor and
 * MapRegion_Click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Media.Animation;

namespace SengokuSim
{
    public partial class MainWindow : Window
    {
        // ── 状態 ──
        private int playerSoldiers = 50;
        /// <summary>
        /// Only ever counts up and is shown in the status text; no game rule reads it.
        /// </summary>
        private int turn = 1;
        private Random rand = new Random();
        /// <summary>
        /// Replaced in the constructor; the order of that list is what the index-based map
        /// colouring and MapRegion_Click rely on.
        /// </summary>
        private List<Territory> territories = new();

        // ── 領地の隣接関係を定義 ──
        private Dictionary<string, List<string>> adjacencyMap = new()
        {
            { "尾張", new List<string> { "美濃", "三河", "遠江" } },
            { "美濃", new List<string> { "尾張", "信濃" } },
            { "三河", new List<string> { "尾張", "遠江", "遠江" } },
            { "信濃", new List<string> { "美濃", "甲斐" } },
            { "遠江", new List<string> { "三河", "駿河", "尾張" } },
            { "甲斐", new List<string> { "信濃", "駿河" } },
            { "駿河", new List<string> { "遠江", "甲斐" } }
        };

        /// <summary>
        /// Restores the window position, attaches the four scene videos, builds the territories,
        /// shows the opening slides and then the first status.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Window_Closing saves these settings, so the window reopens where it was last closed.
            this.Top = Properties.Settings.Default.WindowTop;
            this.Left = Properties.Settings.Default.WindowLeft;

            // Each video is checked before its Source is set; a missing file shows its path and
            // returns from the constructor, so nothing after that check runs, territories
            // included.
            string attack_scene = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "attack_scene.mp4");

            if (!System.IO.File.Exists(attack_scene))
            {
                MessageBox.Show("動画ファイルが見つかりません。\n" + attack_scene);
                return;
            }

            AttackScene.Source = new Uri(attack_scene);

            string ally_scene = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ally_scene.mp4");

            if (!System.IO.File.Exists(ally_scene))
            {
                MessageBox.Show("動画ファイルが見つかりません。\n" + ally_scene);
                return;
            }

            AllyScene.Source = new Uri(ally_scene);

            string scout_scene = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scout_scene.mp4");

            if (!System.IO.File.Exists(scout_scene))
            {
                MessageBox.Show("動画ファイルが見つかりません。\n" + scout_scene);
                return;
            }

            ScoutScene.Source = new Uri(scout_scene);

            string recruit_scene = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "recruit_scene.mp4");

            if (!System.IO.File.Exists(recruit_scene))
            {
                MessageBox.Show("動画ファイルが見つかりません。\n" + recruit_scene);
                return;
            }

            RecruitScene.Source = new Uri(recruit_scene);

            // Positions 0 to 6 here are 美濃, 尾張, 三河, 信濃, 遠江, 甲斐, 駿河, the order the map code uses.
            // 尾張 copies playerSoldiers only once; later changes to playerSoldiers are not written
            // to any territory.
            territories = new List<Territory>
            {
                new Territory { Name = "美濃", Soldiers = 40, IsOwned = false, Lord = "斎藤道三", Faction = "斎藤道三", Image = "Images/saito_dosan.jpg" },
                new Territory { Name = "尾張", Soldiers = playerSoldiers, IsOwned = true, Lord = "プレイヤー（あなた）", Faction = "プレイヤー（あなた）" , Image = "Images/player.jpg" },
                new Territory { Name = "三河", Soldiers = 38, IsOwned = false, Lord = "松平元康", Faction = "松平元康", Image = "Images/matsudaira_motoyasu.jpg" },
                new Territory { Name = "信濃", Soldiers = 50, IsOwned = false, Lord = "村上義清", Faction = "村上義清", Image = "Images/murakami_yoshikiyo.jpg" },
                new Territory { Name = "遠江", Soldiers = 30, IsOwned = false, Lord = "今川義元", Faction = "今川義元", Image = "Images/imagawa_yoshimoto.jpg" },
                new Territory { Name = "甲斐", Soldiers = 45, IsOwned = false, Lord = "武田信玄", Faction = "武田信玄", Image = "Images/takeda_shingen.jpg" },
                new Territory { Name = "駿河", Soldiers = 35, IsOwned = false, Lord = "今川義元", Faction = "今川義元", Image = "Images/imagawa_yoshimoto.jpg"  }
            };

            // The opening dialog must close before UpdateUI fills the status text and list.
            ShowOpening();

            UpdateUI("ゲーム開始！尾張を所有しています。");
        }

        /// <summary>
        /// Builds three image-and-text slides and shows them in a modal SlideWindow.
        /// </summary>
        private void ShowOpening()
        {
            var slides = new List<(string imagePath, string text)>
{
    ("Images/intro1.jpg", "戦国時代、尾張の地に一人の若き領主が立ち上がった。"),
    ("Images/intro2.jpg", "周囲には美濃、駿河、三河など強国が並ぶ。"),
    ("Images/intro3.jpg", "あなたは尾張の領主として戦国の世に挑む。"),
};

            var slideWindow = new SlideWindow(slides);
            slideWindow.ShowDialog(); // スライドを見終わるまでブロック（同期的）
        }

        // 尾張の領地を取得するヘルパー関数
        private Territory GetMainBase()
        {
            // Returns null when 尾張 is not currently owned, since both conditions must hold.
            return territories.FirstOrDefault(t => t.IsOwned && t.Name == "尾張");
        }

        // 敵国からの侵攻イベント（ターン終了後に呼ばれる）
        private void EnemyCounterAttack()
        {
            // 自領以外の領地リストを作成
            var nonOwnedTerritories = territories.Where(t => !t.IsOwned).ToList();
            // 自領リストを作成
            var ownedTerritories = territories.Where(t => t.IsOwned).ToList();

            // 敵領または自領がない場合は何もしない（死亡処理は別で）
            if (nonOwnedTerritories.Count == 0 || ownedTerritories.Count == 0)
                return;

            // 非自領から攻撃してくる領地をランダムに選ぶ
            var attacker = nonOwnedTerritories[rand.Next(nonOwnedTerritories.Count)];

            // 防衛する自領をランダムに選ぶ
            var target = ownedTerritories[rand.Next(ownedTerritories.Count)];

            // 攻撃してきた敵が同盟中なら攻撃をキャンセル
            bool isAllied = territories.Any(t => t.Faction == attacker.Faction && t.IsAllied);
            if (isAllied) return;

            // メッセージ作成
            string attackMessage = $"敵国『{attacker.Name}（{attacker.Lord}）』があなたの領地『{target.Name}』を攻撃してきました！";

            // 簡単な戦闘判定（兵力比較）
            if (attacker.Soldiers > target.Soldiers)
            {
                // 攻撃側勝利 → 自領を失い画像も変更
                target.IsOwned = false;
                // A lost territory becomes unscouted again, so Scout_Click will accept it as a
                // target once more.
                target.IsScouted = false;
                // The captured territory takes the attacker's lord, portrait and faction, but
                // keeps its own Soldiers value.
                target.Lord = attacker.Lord;
                target.Image = attacker.Image;
                target.Faction = attacker.Faction;
                attackMessage += $"\n\n{target.Name}を失いました！";
            }
            else
            {
                // 防衛側勝利 → 攻撃側兵力を減らす（例：5～10人）
                int loss = rand.Next(5, 11);
                // Losses of 5 to 10 (the upper bound of Next is exclusive) are clamped so the
                // attacker never drops below zero; e.g. 8 soldiers losing 9 leaves 0.
                attacker.Soldiers = Math.Max(0, attacker.Soldiers - loss);
                attackMessage += $"\n\n防衛成功！敵兵を {loss} 人撃退しました。";
            }

            // メッセージを表示
            MessageBox.Show(attackMessage);
        }

        /// <summary>
        /// Writes the turn, playerSoldiers and message, then rebinds the list so edited Territory
        /// fields show.
        /// </summary>
        private void UpdateUI(string message)
        {
            StatusText.Text =
            $"ターン: {turn} / 自軍兵力: {playerSoldiers}\n\n" +
            $"{message}";

            // Assigning the same list again would not count as a change, so clearing it first
            // makes the ListBox rebuild its items; this also drops the selection.
            TerritoryList.ItemsSource = null;
            TerritoryList.ItemsSource = territories;
        }

        /// <summary>
        /// Recruits from every owned territory, uses a turn, and does not trigger an enemy attack.
        /// </summary>
        private void Recruit_Click(object sender, RoutedEventArgs e)
        {
            var currentTerritory = TerritoryList.SelectedItem;
            // Tab 4 holds the recruit video; the next buttons return to tab 0.
            MainTabControl.SelectedIndex = 4;
            RecruitScene.Play();

            int ownedCount = territories.Count(t => t.IsOwned);
            // Gain is 5 to 10 per owned territory; e.g. 3 territories and a roll of 7 give 21
            // soldiers.
            int recruitGain = rand.Next(5, 11) * ownedCount;

            playerSoldiers += recruitGain;

            // Alliances count down before turn advances, the same order that Attack_Click uses.
            DecreaseAllianceTurns();
            turn++;

            string msg = $"徴兵成功！\n{ownedCount}つの領地から\n兵士 {recruitGain}人 を徴兵しました。";

            overlayRecruitTextBox.Text = msg;
            overlayRecruitTextBox.Visibility = Visibility.Visible;
            ((Storyboard)FindResource("OverlayRecruitFadeIn")).Begin();

            UpdateUI(msg);

            TerritoryList.Focus();
            // UpdateUI cleared the selection, so the item saved at the start is put back.
            TerritoryList.SelectedItem = currentTerritory;
        }

        /// <summary>
        /// Reveals a non-owned territory's Soldiers for one turn, with no enemy attack and no
        /// alliance countdown.
        /// </summary>
        private void Scout_Click(object sender, RoutedEventArgs e)
        {
            Territory target = TerritoryList.SelectedItem as Territory;

            if (target == null)
            {
                MessageBox.Show("諜報する国を選択してください。");
                return;
            }

            // The already-scouted check comes before the owned check, so an owned territory that
            // is still marked scouted gets the first message.
            if (target.IsScouted)
            {
                MessageBox.Show("この国の兵力はすでに判明しています。");
                return;
            }

            if (target.IsOwned)
            {
                MessageBox.Show("自国の兵力はすでに判明しています。");
                return;
            }

            MainTabControl.SelectedIndex = 3;
            ScoutScene.Play();

            // IsScouted stays set until EnemyCounterAttack captures the territory or an alliance
            // sets it.
            target.IsScouted = true;
            turn++;

            string scoutMsg = $"{target.Name} に間者を放ちました。\n兵力: {target.Soldiers} が判明しました。";

            overlayScoutTextBox.Text = scoutMsg;
            overlayScoutTextBox.Visibility = Visibility.Visible;
            ((Storyboard)FindResource("OverlayScoutFadeIn")).Begin();

            UpdateUI(scoutMsg);

            TerritoryList.Focus();
            TerritoryList.SelectedItem = target;
        }

        /// <summary>
        /// Adds a fixed 5 soldiers, then lets an enemy attack before the turn and alliances
        /// advance.
        /// </summary>
        private void Rest_Click(object sender, RoutedEventArgs e)
        {
            var currentTerritory = TerritoryList.SelectedItem;

            playerSoldiers += 5;

            // 敵国の攻撃イベント呼び出し（自領とは限らない）
            EnemyCounterAttack();

            // The counter-attack above runs first, so it still sees alliances from before this
            // turn's countdown.
            turn++;

            DecreaseAllianceTurns();

            UpdateUI("休んで兵士 +5");

            TerritoryList.Focus();
            TerritoryList.SelectedItem = currentTerritory;
        }

        /// <summary>
        /// Checks that the selection can be attacked, resolves the battle by comparing soldier
        /// counts, ends the game on full conquest or zero soldiers, and otherwise lets an enemy
        /// counter-attack and advances the turn.
        /// </summary>
        private void Attack_Click(object sender, RoutedEventArgs e)
        {
            Territory selected = TerritoryList.SelectedItem as Territory;

            // 選択がnullならメッセージを出して終了
            if (selected == null)
            {
                MessageBox.Show("攻撃する国を選択してください。");
                return;
            }

            // 攻撃対象国が同盟中ならキャンセル
            bool isAlliedTarget = territories.Any(t => t.Faction == selected.Faction && t.IsAllied);
            // Checking by faction means allying any one territory of a faction protects all
            // territories of that faction.
            if (isAlliedTarget)
            {
                MessageBox.Show(selected.Faction + " とは同盟中なので攻撃できません。");

                TerritoryList.Focus();
                TerritoryList.SelectedItem = selected;

                return;
            }

            // 自領は攻撃できないようにする（安全対策）
            if (selected.Faction == "プレイヤー（あなた）" && selected.IsOwned)
            {
                // Captured territories also get the player faction, so this blocks attacks on any
                // territory the player owns.
                MessageBox.Show(selected.Faction + " 自国には攻撃できません。");

                TerritoryList.Focus();
                TerritoryList.SelectedItem = selected;
                
                return;
            }

            // 所有領地で選択領地に隣接しているかチェック
            bool isAdjacent = false;
            // A target is adjacent when an owned territory's adjacencyMap list contains its name;
            // e.g. owning only 尾張 makes 美濃, 三河 and 遠江 attackable.
            foreach (var ownedTerritory in territories.Where(t => t.IsOwned))
            {
                if (adjacencyMap.ContainsKey(ownedTerritory.Name) && adjacencyMap[ownedTerritory.Name].Contains(selected.Name))
                {
                    isAdjacent = true;
                    break;
                }
            }

            // 同盟国と隣接している場合も攻撃可能にする
            if (!isAdjacent)
            {
                // Territories of an allied faction also count as a launch point; e.g. an alliance
                // covering 信濃 makes 甲斐 reachable without owning 信濃.
                bool alliedCanAttack = territories
                    .Where(t => t.IsAllied)
                    .Any(t => adjacencyMap.ContainsKey(t.Name) && adjacencyMap[t.Name].Contains(selected.Name));

                if (alliedCanAttack)
                {
                    isAdjacent = true;
                }
            }

            if (!isAdjacent)
            {
                MessageBox.Show(selected.Name + " には直接隣接していないため攻撃できません。同盟国経由で攻撃可能です。");

                TerritoryList.Focus();
                TerritoryList.SelectedItem = selected;

                return;
            }

            // Tab 1 holds the attack video.
            MainTabControl.SelectedIndex = 1;
            AttackScene.Play();

            string messageText;

            // Ties go to the player; e.g. 50 soldiers against a defender with 50 still win.
            if (playerSoldiers >= selected.Soldiers)
            {
                // A win costs 5 to 15 soldiers; the defender's Soldiers value is left unchanged,
                // and the message below still reports it.
                int loss = rand.Next(5, 16);
                playerSoldiers = Math.Max(0, playerSoldiers - loss);

                // Taking ownership here lets SetOwnedColor paint the map right away and lets the
                // all-owned check below see the new territory.
                selected.IsOwned = true;
                selected.Lord = "プレイヤー（あなた）";
                selected.Image = "Images/player.jpg";
                SetOwnedColor();
                selected.Faction = "プレイヤー（あなた）";

                messageText = $"攻撃成功！\n{selected.Name} を制圧しました！\n損失: {loss}人";

                overlayAttackTextBox.Text = messageText;
                overlayAttackTextBox.Visibility = Visibility.Visible;
                ((Storyboard)FindResource("OverlayAttackFadeIn")).Begin();

                // Victory is checked before the zero-soldier check, so a conquest that leaves 0
                // soldiers still ends as a win.
                if (territories.All(t => t.IsOwned))
                {
                    UpdateUI(messageText + "\nすべての領地を制圧しました！");
                    MessageBox.Show("🎉 勝利！全領地制圧！");
                    // The main window is hidden, the ending slides run modally, and the
                    // application shuts down once they close.
                    this.Hide(); // 元の上の段のウィンドウを非表示にする

                    var slides = new List<(string, string)>
                    {
                        ("Images/end1.jpg", "すべての領地を制圧した！"),
                        ("Images/end2.jpg", "戦国の世に新たな秩序が生まれた。"),
                        ("Images/end3.jpg", "ゲームクリア！")
                    };
                    var endingWindow = new SlideWindow(slides);
                    endingWindow.ShowDialog();
                    Application.Current.Shutdown();
                    return; // ここで処理終了
                }
            }
            else
            {
                // A loss costs 10 to 25 soldiers and changes nothing on the target territory.
                int loss = rand.Next(10, 26);
                playerSoldiers = Math.Max(0, playerSoldiers - loss);

                string failMsg = $"攻撃失敗… \n{selected.Name} の守備兵に敗北。\n兵士 {loss}人 を失いました。";
                overlayAttackTextBox.Text = failMsg;
                overlayAttackTextBox.Visibility = Visibility.Visible;
                ((Storyboard)FindResource("OverlayAttackFadeIn")).Begin();

                messageText = failMsg;
            }

            // Because losses are clamped with Math.Max, this is reached exactly when soldiers hit
            // 0; it runs before any counter-attack or turn change.
            if (playerSoldiers <= 0)
            {
                UpdateUI(messageText + "\n兵士が尽きました…あなたは敗北しました。");
                MessageBox.Show("💀 兵力ゼロ。あなたは敗北しました。");
                this.Hide(); // 元の上の段のウィンドウを非表示にする

                var slides = new List<(string, string)>
                    {
                        ("Images/badend1.jpg", "兵は散り果て、城は炎に包まれた……"),
                        ("Images/badend2.jpg", "あなたの名は歴史の闇に消え、覇を唱えることは叶わなかった。"),
                        ("Images/badend3.jpg", "💀 バッドエンド：敗北 💀")
                    };
                var endingWindow = new SlideWindow(slides);
                endingWindow.ShowDialog(); // スライドを見終わるまでブロック（同期的）
                Application.Current.Shutdown();
                return;
            }

            // 攻撃後の敵国からの反撃イベント
            EnemyCounterAttack();

            // Reached only when the game goes on; the counter-attack above resolves before turn
            // and alliances advance.
            turn++;

            DecreaseAllianceTurns();
            UpdateUI(messageText + $"\n敵兵力: {selected.Soldiers}");

            TerritoryList.Focus();
            TerritoryList.SelectedItem = selected;
        }

        /// <summary>
        /// Offers an alliance to the selected territory's whole faction; it uses a turn but does
        /// not count alliances down.
        /// </summary>
        private void Ally_Click(object sender, RoutedEventArgs e)
        {
            var target = TerritoryList.SelectedItem as Territory;
            if (target == null)
            {
                MessageBox.Show("同盟する国を選択してください。");
                return;
            }

            string faction = target.Faction;

            // Fails if any territory of the faction is allied, so a partly allied faction cannot
            // be offered a new alliance.
            bool isAlreadyAllied = territories.Any(t => t.Faction == faction && t.IsAllied);
            if (isAlreadyAllied)
            {
                MessageBox.Show($"{faction} とはすでに同盟中です。");
                return;
            }

            // 自国の勢力とは同盟できない
            bool sameFactionOwned = territories.Any(t => t.Faction == faction && t.IsOwned);
            // Captured territories carry the player faction, so selecting one, or anything sharing
            // an owned faction, is refused here.
            if (sameFactionOwned)
            {
                MessageBox.Show("自国とは同盟できません！");
                return;
            }

            MainTabControl.SelectedIndex = 2;
            AllyScene.Play();

            // Next(100) gives 0 to 99, so 70 of the 100 values mean acceptance.
            bool accepted = rand.Next(100) < 70;
            turn++;

            if (accepted)
            {
                // 同じ勢力の全領地と同盟する
                foreach (var t in territories.Where(t => t.Faction == faction))
                {
                    // Three turns means the third DecreaseAllianceTurns call ends it: 3, 2, 1,
                    // then 0 clears IsAllied. Allied territories also count as scouted.
                    t.IsAllied = true;
                    t.AllianceTurnsLeft = 3;
                    t.IsScouted = true;
                }
                string allyMsg = $"{faction} と同盟を結びました！（3ターン有効）";

                overlayAllyTextBox.Text = allyMsg;
                overlayAllyTextBox.Visibility = Visibility.Visible;
                ((Storyboard)FindResource("OverlayAllyFadeIn")).Begin();

                SetAlliedColor();
                UpdateUI(allyMsg);
            }
            else
            {
                string rejectMsg = $"{target.Name} は同盟を拒否しました。";
                // On refusal the alliance video is stopped, but the tab still switches and the
                // turn is still used.
                AllyScene.Stop();

                overlayAllyTextBox.Text = rejectMsg;
                overlayAllyTextBox.Visibility = Visibility.Visible;
                ((Storyboard)FindResource("OverlayAllyFadeIn")).Begin();

                UpdateUI(rejectMsg);
            }

            TerritoryList.Focus();
            TerritoryList.SelectedItem = target;
        }

        /// <summary>
        /// Decrements each allied territory and ends the alliance at zero, showing one message per
        /// territory, so a faction with two territories shows two.
        /// </summary>
        private void DecreaseAllianceTurns()
        {
            foreach (var t in territories.Where(x => x.IsAllied))
            {
                // The <= check and the reset to 0 keep the counter from going negative.
                t.AllianceTurnsLeft--;
                if (t.AllianceTurnsLeft <= 0)
                {
                    t.IsAllied = false;
                    t.AllianceTurnsLeft = 0;
                    MessageBox.Show($"{t.Name} との同盟が終了しました。");
                }
            }
        }

        /// <summary>
        /// Resets the map colours, then marks the selected territory yellow by its name.
        /// </summary>
        private void myListBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            Territory territory = TerritoryList.SelectedItem as Territory;
            Brush selectedcolor = new SolidColorBrush(Colors.Yellow);

            if (territory == null)
                return; // nullなら何もしない

            // ResetColor also repaints owned and allied shapes, so the yellow set below is the
            // only colour that overrides them.
            ResetColor();

            switch (territory.Name)
            {
                case "美濃":
                    Map_Mino.Fill = selectedcolor;
                    break;
                case "尾張":
                    Map_Owari.Fill = selectedcolor;
                    break;
                case "三河":
                    Map_Mikawa.Fill = selectedcolor;
                    break;
                case "信濃":
                    Map_Shinano.Fill = selectedcolor;
                    break;
                case "遠江":
                    Map_ToToumi.Fill = selectedcolor;
                    break;
                case "甲斐":
                    Map_Kai.Fill = selectedcolor;
                    break;
                case "駿河":
                    Map_Suruga.Fill = selectedcolor;
                    break;
            }
        }

        /// <summary>
        /// Maps a map shape, or its label whose name ends in _String, to a list index and marks
        /// that shape yellow.
        /// </summary>
        private void MapRegion_Click(object sender, MouseButtonEventArgs e)
        {
            Brush selectedcolor = new SolidColorBrush(Colors.Yellow);
            FrameworkElement clickedElement = (FrameworkElement)sender;
            ResetColor();

            // ResetColor already repaints owned and allied shapes, so these two calls give the
            // same colours again.
            SetOwnedColor();
            SetAlliedColor();

            // クリック処理内容
            switch (clickedElement.Name)
            {
                case "Map_Mino":
                case "Map_Mino_String":
                    // The index selects by list position, so it relies on territories keeping the
                    // constructor order.
                    TerritoryList.SelectedIndex = 0; // 美濃
                    Map_Mino.Fill = selectedcolor;
                    break;
                case "Map_Owari":
                case "Map_Owari_String":
                    TerritoryList.SelectedIndex = 1; // 尾張
                    Map_Owari.Fill = selectedcolor;
                    break;
                case "Map_Mikawa":
                case "Map_Mikawa_String":
                    TerritoryList.SelectedIndex = 2; // 三河
                    Map_Mikawa.Fill = selectedcolor;
                    break;
                case "Map_Shinano":
                case "Map_Shinano_String":
                    TerritoryList.SelectedIndex = 3; // 信濃
                    Map_Shinano.Fill = selectedcolor;
                    break;
                case "Map_ToToumi":
                case "Map_ToToumi_String":
                    TerritoryList.SelectedIndex = 4; // 遠江
                    Map_ToToumi.Fill = selectedcolor;
                    break;
                case "Map_Kai":
                case "Map_Kai_String":
                    TerritoryList.SelectedIndex = 5; // 甲斐
                    Map_Kai.Fill = selectedcolor;
                    break;
                case "Map_Suruga":
                case "Map_Suruga_String":
                    TerritoryList.SelectedIndex = 6; // 駿河
                    Map_Suruga.Fill = selectedcolor;
                    break;
            }
        }

        /// <summary>
        /// Paints every shape light gray, then repaints owned and allied territories over it.
        /// </summary>
        private void ResetColor()
        {
            SolidColorBrush defaultcolor = new SolidColorBrush(Colors.LightGray);

            Map_Mino.Fill = defaultcolor;
            Map_Owari.Fill = defaultcolor;
            Map_Mikawa.Fill = defaultcolor;
            Map_Shinano.Fill = defaultcolor;
            Map_ToToumi.Fill = defaultcolor;
            Map_Kai.Fill = defaultcolor;
            Map_Suruga.Fill = defaultcolor;

            // Owned is painted before allied, so a territory marked both ends up in the allied
            // colour.
            SetOwnedColor();
            SetAlliedColor();
        }

        /// <summary>
        /// Paints owned territories by list position rather than name, matching the constructor
        /// order.
        /// </summary>
        private void SetOwnedColor()
        {
            SolidColorBrush _ownedcolor = new SolidColorBrush(Colors.DeepPink);

            for (int i = 0; i < territories.Count; i++)
            {
                if (territories[i].IsOwned)
                {
                    // Positions beyond 6 match no case and are skipped.
                    switch (i)
                    {
                        case 0: Map_Mino.Fill = _ownedcolor; break;
                        case 1: Map_Owari.Fill = _ownedcolor; break;
                        case 2: Map_Mikawa.Fill = _ownedcolor; break;
                        case 3: Map_Shinano.Fill = _ownedcolor; break;
                        case 4: Map_ToToumi.Fill = _ownedcolor; break;
                        case 5: Map_Kai.Fill = _ownedcolor; break;
                        case 6: Map_Suruga.Fill = _ownedcolor; break;
                    }
                }
            }
        }

        /// <summary>
        /// Paints allied territories by list position, in the same position-to-shape mapping as
        /// SetOwnedColor.
        /// </summary>
        private void SetAlliedColor()
        {
            SolidColorBrush _alliedcolor = new SolidColorBrush(Colors.LightPink);

            for (int i = 0; i < territories.Count; i++)
            {
                if (territories[i].IsAllied)
                {
                    switch (i)
                    {
                        case 0: Map_Mino.Fill = _alliedcolor; break;
                        case 1: Map_Owari.Fill = _alliedcolor; break;
                        case 2: Map_Mikawa.Fill = _alliedcolor; break;
                        case 3: Map_Shinano.Fill = _alliedcolor; break;
                        case 4: Map_ToToumi.Fill = _alliedcolor; break;
                        case 5: Map_Kai.Fill = _alliedcolor; break;
                        case 6: Map_Suruga.Fill = _alliedcolor; break;
                    }
                }
            }
        }

        private void FileExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            // The about window is shown modally, so this window waits until it closes.
            VersionInfoApp.AboutWindow aboutWindow = new VersionInfoApp.AboutWindow();
            // オーナーウィンドウを、現在のウィンドウにしておく
            aboutWindow.Owner = this;
            aboutWindow.ShowDialog();
        }

        private void Blog_Click(object sender, RoutedEventArgs e)
        {
            string url = "https://www.blog.example/";
            // UseShellExecute lets the shell open the address with the default handler instead of
            // running it as a program.
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
        }

        /// <summary>
        /// Writes the current position back to the settings that the constructor reads on the next
        /// start.
        /// </summary>
        private void Window_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            Properties.Settings.Default.WindowTop = this.Top;
            Properties.Settings.Default.WindowLeft = this.Left;
            Properties.Settings.Default.Save();
        }

        private void mediaPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
        }

        private void NextAttackButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Returns from the attack video tab to the main tab 0; the three handlers below do the
            // same for their own tabs.
            MainTabControl.SelectedIndex = 0;
        }

        private void NextAllyButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 0;
        }

        private void NextScoutButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 0;
        }

        private void NextRecruittButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MainTabControl.SelectedIndex = 0;
        }
    }
}
