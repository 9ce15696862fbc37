/*
 * Holds the app's interface text in ten languages and returns the entry for the language currently
 * selected. Initialize fills one static dictionary, once, with integer keys. Each key maps to a
 * ten-element string array whose positions are language columns, in the order given by the comment
 * above Initialize. Description casts a DESCRIPTION_CONTENT value to its key, asks
 * GetCurrentLanguage for a number from 1 to 10, and subtracts one to pick the column.
 * GetCurrentLanguage reads Settings.Language on every call and may first overwrite it with the
 * device culture name, so reading text can change that setting. Initialize has to run before
 * Description.
 */
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace GameTubePortable
{
    public static partial class MultipleLanguage
    {
        /// <summary>
        /// Shared state for all the lookups. The key is the integer Description gets by casting a
        /// DESCRIPTION_CONTENT value, and the value is the ten-column array Initialize builds for
        /// it. The dictionary starts empty when the class is first used, and its Count is the only
        /// thing Initialize checks to tell whether it has already run. Initialize adds keys between
        /// 0 and 140 out of numeric order and leaves gaps: 4, 12, 34, 36, 66 and 100 get no entry.
        /// A new key therefore has to be checked against every Add in the method.
        /// </summary>
        private static Dictionary<int, string[]> _LanguageTable = new Dictionary<int, string[]>();

        //{ English, Chinese, simplifiedChinese, Spanish, Portugal, Russian, Ukrainian, PortugalBrazil, FrancaisFrance, deutsch }

        public static void Initialize()
        {
            // Second and later calls return here without touching the table. Dictionary.Add throws
            // ArgumentException for a key that is already present, so without this check a
            // repeated call would fail at once on key 0. The first Add, key 0, is what makes Count
            // non-zero, so no separate flag is needed: the table counts as filled as soon as any
            // entry is in it.
            if(_LanguageTable.Count > 0)
            {
                return;
            }

            // Every array below follows the same layout. Position 0 is returned when
            // GetCurrentLanguage gives 1, and position 9 when it gives 10, matching the order
            // comment above Initialize. Each array therefore needs ten entries in that order. An
            // array with fewer would still load and still work for the early columns. It would
            // throw IndexOutOfRangeException in Description only once a later language is
            // selected, so English alone would not reveal it.
            string[] pageTitle_screenshot = { "Screenshot", "遊戲截圖", "游戏截图", "Captura de pantalla", "Screenshot", "Скриншот", "Скріншот", "Capturas de Tela", "Capture d'écran", "Screenshot" };
            // The number passed to Add is the only handle on this text from outside. Description
            // uses (int)_Description as the key unchanged, so the DESCRIPTION_CONTENT member meant
            // for this text has to have the value 0. The local variable name is never read after
            // this call.
            _LanguageTable.Add(0, pageTitle_screenshot);

            string[] pageTitle_gameClip = { "Game Clip", "遊戲影片", "游戏影片", "Clip del juego", "Clipes de jogos", "Игровой клип", "Ігровий кліп", "Clipes de Jogos", "Extrait de jeu", "Videoaufnahmen" };
            // Key 1 and key 28 are separate arrays with nearly the same text. They differ only in
            // the Spanish and German columns, and editing one leaves the other as it is.
            _LanguageTable.Add(1, pageTitle_gameClip);


            // Keys 6 and 7 have close counterparts at 90 and 89 with partly different wording; the
            // German columns differ, for instance. Which text a screen shows depends only on the
            // key its enum value casts to, not on the local names used here.
            string[] sorting_sortByPublishTime = { "Publish Time", "發佈日期", "发布日期", "Tiempo de la publicacion", "Tempo de publicaçao ", "Публикованое время", "Опублікований час", "Data de Publicação", "Heure de publication", "Nach Veröffentlichung sortiert" };
            _LanguageTable.Add(6, sorting_sortByPublishTime);


            string[] sorting_sortByGameName = { "Game Name", "遊戲名稱", "游戏名称", "Nombre del juego", "Nome do jogo", "Название игры", "Назва гри", "Nome do Jogo", "Nom du jeu", "Nach Name sortiert" };

            _LanguageTable.Add(7, sorting_sortByGameName);

            
            // The first three entries end in a space that is part of the returned string, while
            // the other seven end without one. Text a caller appends directly after this value is
            // therefore separated by a space only in those three columns.
            string[] sorting_byTimestamp = { "Publish at ", "發佈於 ", "发布于 ", "Publicado en", "publicado em", "Опубликовать в", "Опублікувати в", "Publicado em", "Publier à", "Veröffentlicht am" };
            _LanguageTable.Add(8, sorting_byTimestamp);


            string[] setting_setup = { "Setup", "設定", "设置", "Sistema", "Configuraçoes", "Настройки", "Налаштування", "Configurações", "Paramètres", "Einstellungen" };
            // Key 42 holds the same ten strings as key 9, and key 27 holds the same as key 0. Each
            // Add stores its own array, so a wording change in one has to be repeated in the other
            // for them to stay equal.
            _LanguageTable.Add(9, setting_setup);
            

            string[] account_screenname = { "Account", "帳戶", "帐户", "cuenta", "conta", "учетная запись", "рахунок", "conta", "Compte", "Konto" };
            _LanguageTable.Add(13, account_screenname);


            string[] account_carddownHint = { "Please input your gamer tag", "請輸入你的玩家代號", "输入您的玩家代号", "Pon tu gamer tag or Pon tu gamer tag", "Coloque sua Gamer Tag", "Введите свой тег игрока", "Введіть свій тег гравця", "Digite a GamerTag desejada", "Entrez votre GamerTag", "Gebe den gewünschten Gamertag ein:" };
            // Some entries, here the Spanish column, hold two alternatives joined by " or " inside
            // one string. Description returns the whole string as stored, so both alternatives
            // appear in the output for that language. The same pattern occurs in several
            // Portuguese entries further down, for example under keys 52, 56, 68 and 82.
            _LanguageTable.Add(14, account_carddownHint);

            string[] account_carddownHint_login = { "Login", "登入", "登录", "Registro", "Logar", "Авторизоваться", "Авторизоваться", "Entrar", "Connexion", "bei Xbox Live anmelden" };
            // Key 22 is added before key 15. Lookup by key does not depend on the order of Add
            // calls. An entry can therefore sit anywhere in the method as long as no other Add
            // uses its key.
            _LanguageTable.Add(22, account_carddownHint_login);

            

            string[] account_waitingAccount = { "Connected to XBOX Live", "已連接至XBOX LIVE", "已连接至XBOX LIVE", "Conectado a XBOX en vivo", "Conectado ao XBOX Live", "Подключено к XBOX Live", "Підключено до XBOX Live", "Conectado ao Xbox Live", "Connecté au Xbox Live", "Gamertag erkannt" };
            _LanguageTable.Add(15, account_waitingAccount);



            string[] account_unknownAccountName = { "Invalid gamer tag", "無效的玩家代號", "无效的玩家代号", "Gamer tag invalido", "Gamer Tag Invalida", "Недопустимый тег геймера", "Недійсний тег гравця", "GamerTag inválida", "GamerTag invalide", "Gamertag nicht gefunden" };
            _LanguageTable.Add(16, account_unknownAccountName);
            
            
            string[] setting_display_language = { "Display Language", "語言", "语言", "Mostrar lenguage", "Idioma", "Язык отображения", "Мова відображення", "Idioma de Exibição", "Afficher langue", "Spracheeinstellungen" };
            // Keys 23 and 24 label the language choice, yet this class never caches a language.
            // GetCurrentLanguage reads Settings.Language on every Description call, so a new value
            // there changes all returned text at the next lookup without calling Initialize again.
            _LanguageTable.Add(23, setting_display_language);
            
            string[] setting_recommend_display_language = { "Select your preferred language", "選擇你喜愛的語言", "选择您的首选语言", "Seleccionar lenguage de preferencia", "Selecione o idioma", "Выберите нужный язык", "Виберіть потрібну мову", "Selecione o Idioma", "Choisissez votre langue préférée", "Wähle deine bevorzugte Sprache:" };
            _LanguageTable.Add(24, setting_recommend_display_language);
            
            string[] setting_default_page = { "Default Page", "預設頁面", "默认页面", "Pagina de base", "Pagina Inicial", "Страница по умолчанию", "Сторінка за замовчуванням", "Página Inicial", "Page par défaut", "Standardseite" };
            _LanguageTable.Add(25, setting_default_page);
            
            string[] setting_recommend_default_page = { "Select your preferred default page", "選擇你喜愛的預設頁面", "选择您的首选默认页面", "Pagina de base", "Pagina Inicial", "Выберите предпочтительную страницу по умолчанию", "Виберіть бажану сторінку за замовчуванням", "Selecione a Página Inicial", "Sélectionnez votre page par défaut préférée", "Wähle deine bevorzugte Standardseite" };
            // The Spanish and Portuguese columns of key 26 hold the same strings as those of key
            // 25, so in those two columns the label and the prompt read alike.
            _LanguageTable.Add(26, setting_recommend_default_page);

            string[] download_explorer_screenshot_tab = { "Screenshot", "遊戲截圖", "游戏截图", "Captura de pantalla", "Screenshot", "Скриншот", "Скріншот", "Capturas de Tela", "Capture d'écran", "Screenshot" };
            _LanguageTable.Add(27, download_explorer_screenshot_tab);

            string[] download_explorer_gameclip_tab = { "Game Clip", "遊戲影片", "游戏影片", "Clip de juego", "Clipes de jogos", "Игровой клип", "Ігровий кліп", "Clipes de Jogos", "Extrait de jeu", "Videoaufnahme" };
            _LanguageTable.Add(28, download_explorer_gameclip_tab);



            //Home
            string[] leftMenu_dashboard = { "Dashboard", "主頁面", "主页面", "Tablero", "Painel de controle", "панель приборов", "панель приладів", "Feed de Atividades", "Tableau de bord", "Startseite" };
            // Keys 40 to 43 are added in this group. Key 44, which belongs to the same numeric
            // run, is added much later with the friend-list text. Grouping comments such as the
            // one above mark a position in the source, not a key range.
            _LanguageTable.Add(40, leftMenu_dashboard);
            
            string[] leftMenu_gameClip = { "Game clip", "遊戲影片", "游戏影片", "Clip de juego", "Clipes de jogos", "Игровой клип", "Ігровий кліп", "Clipes de Jogos", "Extrait de jeu", "Videoaufnahme" };
            _LanguageTable.Add(41, leftMenu_gameClip);
            
            string[] leftMenu_setup = { "Setup", "設定", "设置", "Sistema", "Configuraçoes", "Настройки", "Налаштування", "Configurações", "Paramètres", "Einstellungen" };
            _LanguageTable.Add(42, leftMenu_setup);
            
            string[] leftMenu_account = { "Profile", "帳號資訊", "用户资料", "perfil", "Perfil", "Профиль", "Профіль", "Perfil", "Profil", "Profil" };
            _LanguageTable.Add(43, leftMenu_account);

            string[] listImage_loading = { "Loading Screenshot List", "截圖列表讀取中", "截图列表载入中", "Cargando la lista de captura de pantalla", "Carrgando lista de prints or Carregando lista de Screenshot", "Загрузка списка скриншотов", "Завантаження списку скріншотів", "Carregando Capturas de Tela", "Chargement liste des captures d'écran", "Lade Screenshotliste" };
            _LanguageTable.Add(52, listImage_loading);

            string[] task_imageDownloadStatus = { "Downloading Screenshots", "截圖下載中", "截图下载中", "Descargando capturas de pantalla", "Baixando Prints or Baixando Screenshots", "Загрузка скриншота", "Скачування скріншота", "Baixando Capturas de Tela", "Télechargement des captures d'écran", "lade Screenshot(s) herunter" };
            _LanguageTable.Add(56, task_imageDownloadStatus);


            string[] listClip_loading = { "Loading Game Clip List", "影片列表讀取中", "影片列表载入中", "Cargando la lista de clips de juego", "Carregando lista de clipes de jogo", "Загрузка списка игрових клипов", "Завантаження списку ігрових кліпів", "Carregando Clipes de Jogos", "Chargement liste des extraits de jeu", "Lade Videoaufnahmeliste" };
            _LanguageTable.Add(53, listClip_loading);

            string[] task_clipDownloadStatus = { "Downloading Game Clips", "影片下載中", "影片下载中", "Descargando la lista de clips de juego", "Baixando clipes de jogo", "Загрузка игрового клипа", "Скачування ігрового кліпу", "Baixando Clipes de Jogos", "Télechargement des extraits de jeu", "lade Videoaufnahme(n) herunter" };
            _LanguageTable.Add(57, task_clipDownloadStatus);

            string[] download_current = { "Downloading", "下載中", "下载中", "Desacargando", "Carregando", "Загрузка", "Скачування", "Carregando", "Télechargement", "Herunterladen" };
            _LanguageTable.Add(67, download_current);

            string[] download_completed = { "Completed", "完成", "完成", "Completado", "Completo or Concluido", "Завершено", "Завершено", "Clompletos", "Terminé", "Abgeschlossen" };
            _LanguageTable.Add(68, download_completed);

            string[] loading_connecting = { "Connecting to XBOX Live", "伺服器連線中", "服务器连接中", "Conectando a XBOX en vivo", "Conectando ao Xbox Live", "Подключение к XBOX Live", "Підключення до XBOX Live", "Conectando ao Xbox Live", "Connexion au Xbox Live", "Verbindung wird hergestellt..." };
            _LanguageTable.Add(72, loading_connecting);

            string[] gamertag_loggedin = { "Gamer tag logged in", "帳號已登入", "用户已登录", "Gamer tag registrado", "Gamer tag conectada", "Тег геймера вошол в систему", "Тег геймера увійшов у систему", "GamerTag Logada", "GamerTag connecté", "Gamertag gefunden" };
            _LanguageTable.Add(73, gamertag_loggedin);


            string[] leftMenu_account_main_card_btn = { "Profile", "帳號資訊", "用户资料", "Perfil", "Perfil", "Профиль", "Профіль", "Perfil", "Profil", "Profil" };
            // Key 10 is added here, after keys in the seventies. Its array equals key 43's except
            // for a capital letter in the Spanish column. Both are kept, so Description returns
            // slightly different text for the two keys in that one language.
            _LanguageTable.Add(10, leftMenu_account_main_card_btn);


            string[] account_carddownbtn = { "Apply", "套用", "应用", "Aplicar", "Aplique", "Применить", "Застосувати", "Aplicar", "Appliquer", "Weiter" };
            _LanguageTable.Add(79, account_carddownbtn);


            string[] error_server_default = { "Unexpected server error, please try again later", "非預期伺服器錯誤, 請稍後重新嘗試連結", "非预期伺服器错误, 请重新尝试连结", "Error inesperado del servidor, por favor trate despues", "Erro inesperado do servidor, tente novamente mais tarde", "Непредвиденная ошибка сервера, повторите попытку позже", "Несподівана помилка сервера, повторіть спробу пізніше", "Erro inesperado no servidor, tente novamente mais depois", "Erreur serveur innatendue, svp réessayez plus tard", "Unerwarteter Verbindungsfehler, bitte versuche es Später erneut" };
            // Error messages are fetched through Description like any other text, so they too need
            // Initialize to have completed. Before that, asking for this key throws
            // KeyNotFoundException instead of yielding a message.
            _LanguageTable.Add(17, error_server_default);
            
            string[] error_connection_default = { "Network error，please check your network or retry later", "網路無法正常運作, 請確認網路是否正常或稍後再試", "网路无法正常运作, 请确认网路是否正常或稍后再试", "Error de coneccion, por favor tu coneccion o trata despues", "Erro de rede, por favor cheque sua internete ou tente mais tarde", "Сетевая ошибка, пожалуйста проверьте свою сеть или повторите позже", "Мережева помилка,будь ласка превірте свою мережу або спробуйте пізніше", "Erro de Rede, por favor, verifique sua Rede ou tente novamente depois", "Erreur réseau, svp vérifiez votre réseau ou réessayez plus tard", "Netzwerkfehler, bitte überprüfen Sie ihre Netzwerkeinstellungen oder versuchen Sie es später erneut" };
            _LanguageTable.Add(18, error_connection_default);
            

            string[] setting_share_appTitle = { "About Us", "關於我們", "关于我们", "Acerca de nosotros", "Sobre nos", "О нас", "Про нас", "Quem Somos", "À propos de nous", "Über uns:" };
            _LanguageTable.Add(30, setting_share_appTitle);
            
            string[] setting_share_appMessage = { "This app is designed by Soltetro Design. Please share and rate. Your feedback is important to us, and we appreciate your support. If you have any questions, please contact us at contactus@appmaker.example",
                                                  "此App是由Soltetro Design所設計，請分享與提供評語。感謝您的支持與建議。如有疑問，請聯絡 contactus@appmaker.example",
                                                  "此App是由Soltetro Design所设计，请分享与提供评语。感谢您的支持与建议。如有疑问，请联络 contactus@appmaker.example",
                                                  "Esta aplicacion es disenada por Soltetro Design. Por favor comparte y evaluanos. Tu retroalimentacion es importante para nosotros y valoramos tu apoyo. Si tienes alguna pregunta, porfavor contactanos a contactus@appmaker.example",
                                                  "Este app e desenvolvido por Soltetro Design. Por Favor avalie e comprtilhe. Sua Avaliaçao e importante para nos, e nos apreciamos seu suporte. Se tiver alguma duvida, entre em comtato por contactus@appmaker.example",
                                                  "Это приложение разработано Soltetro Design. Пожалуйста, поделитесь и оцените. Ваша обратная связь важна для нас, и мы ценим вашу поддержку. Если у вас есть какие-либо вопросы, свяжитесь с нами по адресу contactus@appmaker.example",
                                                  "Це додаток розроблений Soltetro Design. Будь ласка, поділіться і оцініть.  Відгуки важливі для нас. Ми цінуємо вашу підтримку. Якщо у вас виникли запитання, зв'яжіться з нами за адресою contactus@appmaker.example",
                                                  "Este aplicativo foi desenvolvido por Soltetro Design. Por favor, nos Avalie e Compartilhe esse aplicativo com seus Amigos. A sua avaliação é muito importatente para nós, e nós apreciamos e damos valor a seu suporte. Se tiver alguma dúvida, não deixe de entrar em contato conosco no email contactus@appmaker.example",
                                                  "Cette appli est conçue par Soltetro Design. S'il vous plaît, partagez et notez. Votre retour est important pour nous, et nous apprecions votre soutien. Si vous avez des questions, contactez-nous à contactus@appmaker.example",
                                                  "dieses Programm wurde von Soltetro Design erstellt. Bitte Teile und Bewerte unsere App. bei Rückmeldungen freuen wir uns auf Anfragen oder Verbesserungsvorschlägen, uns ist es sehr wichtig für jegliche Hilfe.Bei Fragen oder Fehlermeldungen kontaktieren sie mich unter: contactus@appmaker.example"
            };

            // The initializer above spans several source lines but still produces a single
            // ten-element array, one message per column in the usual order. Its length has no
            // effect on how Description indexes it.
            _LanguageTable.Add(31, setting_share_appMessage);


            string[] setting_share_appShare = { "Share", "分享", "分享", "Comparte", "Compartilhar", "Поделиться", "Поділитися", "Compartilhar", "Partager", "Teilen" };

            _LanguageTable.Add(32, setting_share_appShare);

            string[] setting_share_appRate = { "Rate app", "評價", "评价", "Evalua la aplicacion", "Avaliar", "Оценить приложение", "Оцінити додаток", "Avaliar", "Noter l'appli", "App Bewerten" };

            // Keys 30 to 33 are added in rising order. Even so, each is a separate lookup, and
            // none of them depends on the others being present.
            _LanguageTable.Add(33, setting_share_appRate);

            string[] shared_alert_agree = { "AGREE", "同意", "同意", "DE ACUERDO", "CONCORDAR", "Согласен", "Згоден", "ACEITAR", "Accepter", "Einverstanden" };
            _LanguageTable.Add(80, shared_alert_agree);

            string[] shared_alert_disagree = { "DISAGREE", "不同意", "不同意", "DESACUERDO", "DESCORDAR", "Не согласен", "Не згоден", "RECUSAR", "Refuser", "Abgelehnt" };
            _LanguageTable.Add(81, shared_alert_disagree);

            string[] account_shared_allowndataaccess = { "Download Screenshot or Game Clip?", "下載截圖或影片?", "下载截图或影片?", "Descargar captura de pantalla o clip de juego?", "Baixar print ou clipe de jogo? or Baixar Screenshot ou clipe de jogo?", "Скачать скриншот или игровой клип?", "Скачати знімок екрана або кліп?", "Baixar Capturas de Tela ou Clipes de Jogos?", "Télecharger capture d'écran ou extrait de jeu ?", "Screenshot oder Videoaufnahme herunterladen?" };

            _LanguageTable.Add(82, account_shared_allowndataaccess);

            string[] account_shared_bigdatawarning = { "You may be charged with additional network fee by your carrier, if you download the video or screenshots through mobile network.", "如欲透過行動網路下載截圖或影片，您的電信供應商可能會收取額外的數據費用", "如欲透过行动网路下载截图或影片，您的电信供应商可能会收取额外的数据费用", "Se te podria cobrar un cargo adicional de coneccion por tu compania de red, si descargas el video o captura de pantalla con tu red celular.", "Poden ser cobrados tarifas adicionas de conexao pela sua compania de rede, se baixar videos ou imagens pela sua rede movel.", "Если вы загружаете видео или скриншоты через мобильную сеть, с вашего оператора может взиматься дополнительная плата за сеть.", "Ви можете стягувати плату за додаткову мережеву плату свого оператора, якщо ви завантажуєте відео або скріншоти через мобільні мережі.", "Ei, você pode ser cobrado com taxa adicional por parte da sua Operadora, isso pode acontecer se baixar as Capturas de Tela ou Clipes de Jogos usando a sua Rede Celular Móvel.", "Vous pouvez être facturé avec des frais de réseau supplémentaires par votre opérateur, si vous téléchargez l'extrait ou les captures d'écran avec le réseau mobile", "das herunterladen über mobilen Datenverkehr kann zusätzliche Gebühren verursachen, wir empfehlen die Nutzung über Wlan." };
            // Even the longest entries are single strings without \n escapes. Any wrapping of this
            // text is left to whatever displays the value Description returns.
            _LanguageTable.Add(83, account_shared_bigdatawarning);


            string[] account_shared_accessDeniedAgain = { "DISAGREE", "權限要求被拒絕", "权限要求被拒绝", "DESACUERDO", "DESCORDAR", "Не согласен", "Не згоден", "RECUSAR", "REFUSER", "Abgelehnt" };
            // Key 88 uses the same word as key 81 in eight columns, while its two Chinese columns
            // hold a full sentence. The kind of text returned for this key therefore depends on
            // the selected language.
            _LanguageTable.Add(88, account_shared_accessDeniedAgain);

            string[] description_cancel_by_user = { "Share is canceled", "分享已經被取消", "分享已经被取消", "compartir esta cancelado", "Compartilhamento cancelado", "Публикация отменена", "Частка скасована", "Compartilhamento cancelado", "Partage annulé", "Teilen abgebrochen" };
            _LanguageTable.Add(84, description_cancel_by_user);

            string[] sorting_publishDate = { "Publish date", "發佈日期", "发布日期", "Fecha de publicacion", "Data de publicaçao", "Дата публикации", "Дата опублікування", "Ver por Data", "Date de publication", "Nach Veröffentlichung sortiert" };
            _LanguageTable.Add(90, sorting_publishDate);

            string[] sorting_gameName = { "Game name", "遊戲名稱", "游戏名称", "nombre del juego", "Nome do jogo", "Название игры", "Назва гри", "Nome de Jogo", "Nom du jeu", "Spiel:" };
            _LanguageTable.Add(89, sorting_gameName);

            string[] share_appIsAwesome = { "is awesome!", "真好用!", "真好用!", "es increible!", "E incrivel", "это превосходно!", "Це чудово!", "é incrível!", "C'est génial", "es ist Großartig!" };
            _LanguageTable.Add(101, share_appIsAwesome);

            string[] share_appDescription = { "is an awesome tool to share your Xbox recorded game clip or screenshot. You can download this FREE app here. ", "是一個非常好用的Xbox遊戲影片與截圖的分享軟體。你可以透過連結下載這個免費的App。", "是一个非常好用的Xbox游戏影片与截图的分享软体。你可以透过连结下载这个免费的应用程式。", "Es una herramienta maravillosa para compartir la granacion detu clip de juego o captura de pantalla de tu XBOX.", "E uma ferramenta incrivel para compartilhar seus clipes de jogos ou Screenshots da XBOX Live. E voce pode baixar este app GRATIS aqui.", "Етот прекрасный инструмент для обмена вашим записанным клипом или скриншотом на Xbox. Вы можете скачать это БЕСПЛАТНОЕ приложение здесь.", "Це чудовий інструмент для передачі записаного кліпу чи знімка екрана Xbox. Ви можете завантажити цей БЕЗКОШТОВНИЙ додаток тут.", "é uma ótima ferramenta para compartilhar sua Captura de Tela ou Clipe de Jogo gravado no Xbox Live. Você pode baixar esse aplicativo GRÁTIS aqui.", "C'est un outil génial pour partager vos extraits de jeu ou vos captures d'écran de votre Xbox. Vous pouvez télécharger cette appli GRATUITEMENT ici.", "Diese App ist dazu da, Videoaufnahmen und Screenshots anderer Xbox live Nutzer oder eben Deines Xbox Live Profils anzuschauen und herunterzuladen - natürlich Kostenlos." };
            // Key 102's English entry ends with a space that is kept in the returned text; the
            // other columns end without one.
            _LanguageTable.Add(102, share_appDescription);

            string[] rate_message = { "Like this app? Please rate and we appreciate your support!", "喜歡這個App嗎?請提供您寶貴的評價與建議，我們感謝您的支持。", "喜欢这个App吗?请提供您宝贵的评价与建议，我们感谢您的支持。", "Te gusta esta aplicacion? Por favor evaluanos, apreciamos tu apoyo!", "Esta gostando? Por favor avalie nos, apreciamos seu suporte!", "Как это приложение? Пожалуйста, оцените, мы ценим вашу поддержку!", "Любіть це додаток? Будь ласка, оцініть, ми цінуємо вашу підтримку!", "Gosta desse aplicativo? Por favor, Avalie, nós apreciamos o seu suporte.", "Vous aimez cette appli ? S'il vous plaît, notez-la et nous apprécions votre soutien !", "gefällt dir die App? dann bewerte uns! - wir werden deine Rückmeldung zu schätzen wissen!" };
            _LanguageTable.Add(103, rate_message);

            string[] rate_button_rate = { "Rate", "評價", "评价", "Evalua", "Avalie", "Оценить", "Оцінити", "Avalie", "Noter", "Bewerten" };
            _LanguageTable.Add(104, rate_button_rate);

            string[] rate_button_remindLater = { "Remind later", "稍後提醒", "稍后提醒", "Recuerdame despues", "Mais tarde", "Напомнить позже", "Нагадайте пізніше", "Lembrar depois", "Me le rappeler plus tard", "Erinnere mich später" };
            _LanguageTable.Add(105, rate_button_remindLater);

            string[] rate_button_dontRemind = { "Don't remind me", "不要提醒我", "不要提醒我", "No me recuerdes", "Nao lembrar", "Не напоминай мне", "Не нагадуй мені", "Não me lembre", "Ne pas me le rappeler", "Nicht bewerten und nicht daran Erinnern" };
            _LanguageTable.Add(106, rate_button_dontRemind);

            string[] setting_shared_checkbox = { "Confirm every time", "每次都需確認", "每次都需确认", "Confirmar cada vez", "Confirmar todas as veses", "Подтверждать каждый раз", "Підтверджувати кожен раз", "Sempre confirme", "Confirmer à chaque fois", "jedes mal bestätigen" };
            _LanguageTable.Add(85, setting_shared_checkbox);

            string[] xboxLive_dataDownloadFailedMessage = { "Can`t download data from Xbox live", "無法從Xbox live下載資料", "无法从Xbox live下载资料", "No se puede descargar informacion del XBOX en vivo", "Nao foi possivel baixar os dados da xbox live", "Невозможно загрузить данные из Xbox live", "Неможливо завантажити дані з Xbox Live", "Não foi possível acessar os dados da Xbox Live", "Impossible de télécharger des données à partir de Xbox Live", "Das herunterladen der Daten von Xbox Live ist Gescheitert." };

            _LanguageTable.Add(59, xboxLive_dataDownloadFailedMessage);

            string[] xboxLiveData_empty_gamerTag_message = { "No screenshot or game clip in this Gamer Tag", "此帳號沒有截圖或影片", "此帐号没有截图或影片", "No hay captutra de pantalla o clip de juego para este gamer tag", "Nao ha prints or Screenshots ou clipes de jogos nessa Gamer Tag", "Нет скриншота или игрового клипа в этом Gamer теге", "Немає скріншотів чи ігрових кліпів в цьому ігровому тегі", "Essa GamerTag não possui Capturas de Tela ou Clipes de Jogos", "Aucune capture d'écran ni d'extrait de jeu avec ce GamerTag", "der Spieler verfügt über keine Aufnahmen" };
            _LanguageTable.Add(60, xboxLiveData_empty_gamerTag_message);

            string[] xboxLiveData_downloadQueueMessage = { "Adding file to download queue", "安排下載中", "安排下载中", "Añadir archivo a la cola de descarga", "Adicionado a fila de download", "Добавление файла в очередь загрузки", "Додавання файлу до черги завантаження", "Adicionando download na Lista de Espera", "Ajout du fichier à télécharger dans la file d'attente", "Download Gestartet" };
            _LanguageTable.Add(107, xboxLiveData_downloadQueueMessage);


            string[] leftMenu_friendView_Handle = { "Friend List", "好友列表", "好友列表", "Lista de amigos", "Lista de amigos", "Список друзей", "Список друзів", "Lista de Amigos", "Liste d'amis", "Freundeliste" };
            _LanguageTable.Add(44, leftMenu_friendView_Handle);

            string[] friend_title = { "Friend List", "好友列表", "好友列表", "Lista de amigos", "Lista de amigos", "Список друзей", "Список друзів", "Lista de Amigos", "Liste d'amis", "Freundeliste" };
            _LanguageTable.Add(2, friend_title);

            string[] friend_barTitle = { "Friend List", "好友列表", "好友列表", "Lista de amigos", "Lista de amigos", "Список друзей", "Список друзів", "Lista de Amigos", "Liste d'amis", "Freundeliste" };
            // Keys 44, 2 and 29 hold three identical arrays. They are independent instances, so
            // all three have to be edited together to keep the wording equal across them.
            _LanguageTable.Add(29, friend_barTitle);


            string[] friend_loadingFriendListTitle = { "Loading Friend List ...", "好友列表讀取中 ...", "好友列表载入中 ...", "Cargando lista de amigos ...", "Carregando lista de amigos ...", "Загрузка списка друзей ...", "Завантаження списку друзів ...", "Carregando Lista de Amigos ...", "Chargement de la liste d'amis ...", "Lädt Freundeliste ..." };
            _LanguageTable.Add(54, friend_loadingFriendListTitle);

            string[] friend_isPlaying_tag = { "Online", "上線", "上线", "Online", "Online", "В сети", "Онлайн", "Online", "En ligne", "Online" };
            _LanguageTable.Add(91, friend_isPlaying_tag);

            string[] friend_isNotPlaying_tag = { "Offline", "離線", "离线", "Offline", "Offline", "Не в сети", "Офлайн", "Offline", "Hors-ligne", "Offline" };
            _LanguageTable.Add(92, friend_isNotPlaying_tag);

            string[] friend_empty_list = { "No friend in the list", "目前這裡沒有好友在列表中", "目前这里没有好友在列表中", "Ningún amigo en la lista", "Sem amigos na lista", "В списке нет друзей", "Немає друзів у списку", "Nenhum Amigo nessa Lista", "Pas d'ami dans la liste", "keine Freunde hier..." };
            _LanguageTable.Add(64, friend_empty_list);

            string[] settings_advertisement_title = { "Advertisement", "廣告", "广告", "Anuncio", "Propaganda", "Реклама", "Реклама", "Anúncio", "Publicité", "Werbung" };
            _LanguageTable.Add(114, settings_advertisement_title);

            string[] settings_notification_title = { "Notification", "通知", "通知", "Notificación", "Notificaçao", "уведомление", "Сповіщення", "Notificações", "Notification", "Benachrichtigung" };
            _LanguageTable.Add(115, settings_notification_title);

            string[] settings_notification_message = { "Notify when Screenshot/Game Clip is uploaded to XBOX Live", "當截圖或影片更新到XBOX LIVE時發出通知", "当截图或影片更新到XBOX LIVE时发出通知", "Notificar cuando la Captura de pantalla / Clip de Juego se carga en XBOX Live", "Avisar quando o Print or Screenshot /Clipe de jogo for carregado para XBOX Live", "Уведомлять, когда скриншот / игровой клип загружается в XBOX Live", "Сповіщати, коли скріншот / кліп ігор завантажується в XBOX Live", "Deseja ser notificado quando uma Captura de Tela ou Clipe de Jogo esteja disponível no XBox Live?", "Me prévenir quand un(e) nouvelle capture d'écran/nouvel extrait mis en ligne sur le Xbox Live", "Benachrichtige mich über hochgeladene Aufnahmen/Screenshots" };
            _LanguageTable.Add(116, settings_notification_message);

            string[] carddown_optionTwo = { "Enabled", "打開", "打开", "Habilitado", "Abilitado", "Включено", "Увімкнено", "Ativado", "Activé", "Eingeschaltet" };
            _LanguageTable.Add(117, carddown_optionTwo);

            string[] carddown_optionOne = { "Disable", "關閉", "关闭", "Disable", "Desabilitado", "Запрещать", "Відключити", "Desativado", "Désactivé", "Ausgeschaltet" };
            // Key 117 holds the enabled wording and key 118 the disabled wording, the reverse of
            // the numbering in the local names optionTwo and optionOne. Callers get whichever text
            // their key selects, and the local names play no part in it.
            _LanguageTable.Add(118, carddown_optionOne);

            string[] settings_popupNotification_message = { "New Screenshot/Game Clip is uploaded to XBOX Live", "新截圖/影像已經上傳至XBOX Live", "新截图/影像已经上传至XBOX LIVE", "Nueva Captura de pantalla / Clip de Juego se carga en XBOX Live", "Novo Print or Screenshot/Clip de jogo foi carregado para o XBOX Live", "Новый скриншот / игровой клип загружается в XBOX Live", "Новий скріншот / кліп для гри завантажується на XBOX Live", "Obá, tem um novo conteúdo disponível na Xbox Live", "Nouvelle capture d'écran/nouvel extrait mis en ligne sur le Xbox Live", "Neue(r) Screenshot / Videoaufnahme Hochgeladen" };

            _LanguageTable.Add(120, settings_popupNotification_message);

            string[] settings_playstore_notelatteset_message = { "Launch [DVR HUB for XBOX] to download or share your recodings to your friends!", "打開 [DVR HUB for XBOX] 下載或分享給你的朋友們吧!", "打开 [DVR HUB for XBOX] 下载或分享给你的朋友们吧", "¡Inicia [DVR HUB for XBOX] para descargar o compartir tus grabaciones a tus amigos!", "Inicie [DVR HUB for XBOX] Para baixar e compartilhar suas capiturar para seus amigos!", "Запустите [DVR HUB для XBOX], чтобы загрузить или поделиться своими отзывами с друзьями!", "Запустіть [DVR HUB для XBOX], щоб завантажити або поділитися своїми перекодуванням своїм друзям!", "Abra o [DVR HUB for XBOX] para baixar e até compartilhar.com seus Amigos.", "Lancez [DVR HUB for XBOX] pour télécharger ou partager vos enregistrements à vos amis !", "Starte die [DVR HUB für Xbox] App um Screenshots oder Aufnahmen zu Downloaden, oder diese freizugeben." };
            _LanguageTable.Add(121, settings_playstore_notelatteset_message);

            string[] account_login_friend_switching_hintText = { "Switching to friend mode", "好友模式轉換中", "好友模式转换中", "modo de amigo", "Alternando para o modo amigo", "Переключение в режим друзей", "Перехід на режим друзів", "Alterando para o modo Amigos", "Passer au mode ami", "Freundesliste" };

            _LanguageTable.Add(74, account_login_friend_switching_hintText);

            string[] keyword_and_facebook_handle = { "FACEBOOK", "FACEBOOK", "FACEBOOK", "FACEBOOK", "FACEBOOK", "FACEBOOK", "FACEBOOK", "FACEBOOK", "FACEBOOK", "FACEBOOK" };

            // All ten entries are the same word, so this key returns the same text whatever
            // language is active. The lookup still goes through GetCurrentLanguage, including its
            // possible rewrite of Settings.Language.
            _LanguageTable.Add(48, keyword_and_facebook_handle);

            string[] feature_removeAds_Handle = { "Remove Ads", "移除廣告", "移除广告", "Eliminar anuncio", "Remover propaganda", "Удалить рекламу", "Видалити рекламу", "Remover Anúncios", "Enlever les pubs", "Remove Ads" };
            _LanguageTable.Add(49, feature_removeAds_Handle);

            string[] keyword_friend_handle = { "Friend", "好友", "好友", "Amigo", "Amigo", "друзей", "друзів", "Amigo", "d'amis", "Freund" };
            _LanguageTable.Add(51, keyword_friend_handle);

            string[] feature_inAppPurchase_hint = { "Purchase [Friend List] feature", "購買[好友]功能", "购买[好友]功能", "Función de compra [Lista de Amigos]", "Desbloqueie a [Lista de Amigos]", "Купить функцию [Список друзей]", "Покупка функції [список друзів]", "Desbloquear a função [Lista de Amigos]", "Acheter fonction [Liste d'amis]", "Kaufen der Freundeslisten-erweiterung" };
            _LanguageTable.Add(50, feature_inAppPurchase_hint);

            string[] dialog_handle_help = { "Help", "問題排除", "問題排除", "Ayuda", "Ajuda", "Помощь", "Допомога", "Ajuda", "Aide", "Hilfe" };

            _LanguageTable.Add(86, dialog_handle_help);

            string[] main_refreshList_Handle = { "Refresh List", "更新列表", "更新列表", "Actualizar Lista", "Atualizar lista", "Обновить список", "Оновити список", "Atualizar lista", "Rafraîchir la liste", "Aktualisieren" };
            _LanguageTable.Add(87, main_refreshList_Handle);

            string[] xboxLiveData_empty_screenshot_message = { "No screenshot in this Gamer Tag", "此帳號沒有截圖", "此帐号没有截图", "No hay captutra de pantalla opara este gamer tag", "Nao ha prints or Screenshots ou clipes de jogos nessa Gamer Tag", "Нет скриншота или игрового клипа в этом Gamer теге", "Немає скріншотів чи ігрових кліпів в цьому ігровому тегі", "Essa GamerTag não possui Capturas de Tela ou Clipes de Jogos", "Aucune capture d'écran ni d'extrait de jeu avec ce GamerTag", "Keine Screenshots ubter diesem Spieler-Tag vorhanden" };
            _LanguageTable.Add(61, xboxLiveData_empty_screenshot_message);
            
            string[] xboxLiveData_empty_videoclip_message = { "No game clip in this Gamer Tag", "此帳號沒有影片", "此帐号没有影片", "No clip de juego para este gamer tag", "Nao ha prints or Screenshots ou clipes de jogos nessa Gamer Tag", "Нет скриншота или игрового клипа в этом Gamer теге", "Немає скріншотів чи ігрових кліпів в цьому ігровому тегі", "Essa GamerTag não possui Capturas de Tela ou Clipes de Jogos", "Aucune Extrait de jeu ni d'extrait de jeu avec ce GamerTag", "Keine Spiele-Clips ubter diesem Spieler-Tag vorhanden" };
            // Keys 60, 61 and 62 are separate entries. Yet the Portugal, Russian, Ukrainian and
            // PortugalBrazil columns hold the very same string under all three keys. In those
            // languages the screenshot-only, clip-only and combined empty cases therefore show
            // identical text.
            _LanguageTable.Add(62, xboxLiveData_empty_videoclip_message);

            string[] leftMenu_friendView_hint_explanation = { "To view your Xbox friend’s real-time status and their recordings", "查看好友的資料以及截圖與錄影片段", "查看好友的资料以及截图与录影片段", "Para ver el estado en tiempo real de tu amigo de Xbox y sus grabaciones", "Para ver os status e capturas dos seus amigos do Xbox em tempo real", "Щоб переглянути статус свого друга Xbox в режимі реального часу та його записи", "Чтобы просмотреть статус вашего Xbox друга в реальном времени и их записи", "Para ver o status e as gravações em tempo real do seu amigo na Xbox Live", "Pour voir le status de vos amis Xbox en temps réel et leurs enregistrements", "Betrachte Deine XBOX Freunde gegenwärtigen LIVE Status und deren Aufnahmen" };
            _LanguageTable.Add(122, leftMenu_friendView_hint_explanation);

            string[] main_score_cover_club_title = { "Club", "Club", "Club", "Club", "Club", "Club", "Club", "Club", "Club", "Club" };
            _LanguageTable.Add(45, main_score_cover_club_title);

            string[] main_score_cover_club_title_playbar = { "Awesome Screenshot Club", "Awesome Screenshot Club", "Awesome Screenshot Club", "Awesome Screenshot Club", "Awesome Screenshot Club", "Awesome Screenshot Club", "Awesome Screenshot Club", "Awesome Screenshot Club", "Awesome Screenshot Club", "Awesome Screenshot Club" };
            _LanguageTable.Add(3, main_score_cover_club_title_playbar);

            string[] main_score_cover_club_title_loading = { "Loading Club Activities...", "Loading Club Activities...", "Loading Club Activities...", "Loading Club Activities...", "Loading Club Activities...", "Loading Club Activities...", "Loading Club Activities...", "Loading Club Activities...", "Loading Club Activities...", "Loading Club Activities..." };
            _LanguageTable.Add(55, main_score_cover_club_title_loading);

            string[] main_score_cover_club_title_load_empty = { "No Club Activities", "No Club Activities", "No Club Activities", "No Club Activities", "No Club Activities", "No Club Activities", "No Club Activities", "No Club Activities", "No Club Activities", "No Club Activities" };
            // Keys 45, 3, 55 and 65 likewise repeat one string in all ten columns, so they return
            // the first column's wording for every language setting. Key 3 is added here, far from
            // keys 0 to 2.
            _LanguageTable.Add(65, main_score_cover_club_title_load_empty);

            string[] main_score_cover_club_paging_hit_poplize = { "Activities", "最受歡迎", "最受歡迎", "Most Popular", "Most Popular", "Most Popular", "Most Popular", "Most Popular", "Most Popular", "Activites" };
            // The columns of key 93 do not all hold the same label. The English and German entries
            // hold an activities label, while the rest hold a most-popular label, so the text
            // shown depends on the selected column as much as on the key.
            _LanguageTable.Add(93, main_score_cover_club_paging_hit_poplize);

            string[] purchase_status_msg_purchased = { "Purchased", "已購買", "已购买", "Compró", "Comprou", "Kупил", "Kупив", "Comprei", "Acheté", "Kauf abgeschlossen" };
            _LanguageTable.Add(123, purchase_status_msg_purchased);

            string[] purchase_status_msg_in_app_purchase = { "In-App-Purchase", "內購", "内购", "Compras In-App", "Compra In-App", "Покупка в приложении", "Покупка через додаток", "Compra In-App", "Achats via l'appli", "In App kauf" };
            _LanguageTable.Add(124, purchase_status_msg_in_app_purchase);

            string[] downloadCapsule_alreadyDownload = { "Already downloaded", "此項目已下載過", "此項目已下載過", "Ya descargado", "Já baixado", "Уже загружен", "Вже завантажено", "Já baixado", "Déjà téléchargé", "Bereits heruntergeladen" };
            _LanguageTable.Add(108, downloadCapsule_alreadyDownload);

            string[] settings_main_show_help_detail = { "Contact Support", "聯繫支援", "联系支持", "Soporte de contacto", "Suporte", "поддержка", "Підтримка", "Suporte", "Soutien", "Kontakt" };
            _LanguageTable.Add(125, settings_main_show_help_detail);

            string[] settings_main_privacy_policy_title = { "Privacy Policy", "隱私政策", "隐私政策", "Política de privacidad", "Política de Privacidade", "политика конфиденциальности", "Політика конфіденційності", "Política de Privacidade", "Politique de confidentialité", "Datenschutz" };
            _LanguageTable.Add(126, settings_main_privacy_policy_title);

            string[] download_already_high_resolution_screenshot = { "Already a high quality screenshot", "已經是高品質的截圖", "已经是高品质的截图", "Ya una captura de pantalla de alta calidad", "Já é uma captura de tela de alta qualidade", "Уже скриншот высокого качества", "Уже високоякісний скріншот", "Já é uma captura de tela de alta qualidade", "Déjà une capture d'écran de haute qualité", "Bereits ein Hochauflösendes Screenshot" };
            _LanguageTable.Add(127, download_already_high_resolution_screenshot);

            string[] shared_alert_title = { "Sharing link or file ?", "分享連結還是檔案呢？", "分享连结还是档案呢？", "Compartiendo enlace o archivo?", "Compartilhando link ou arquivo?", "Поделиться ссылкой или файлом?", "Обмін посиланням або файлом?", "Compartilhando link ou arquivo?", "Partage de lien ou de fichier?", "Link, oder Datei teilen?" };
            _LanguageTable.Add(69, shared_alert_title);

            string[] shared_button_shareLink = { "Share Link", "分享連結", "分享连结", "Compartir enlace", "Compartilhar link", "ссылка на сайт", "посилання", "Compartilhar link", "Partager le lien", "Link Teilen" };
            _LanguageTable.Add(70, shared_button_shareLink);

            string[] shared_button_shareFile = { "Share File", "分享檔案", "分享档案", "Compartir archivo", "Compartilhar arquivo", "файл", "файл", "Compartilhar arquivo", "Partager le fichier", "Datei Teilen" };
            _LanguageTable.Add(71, shared_button_shareFile);


            string[] feature_keywordInput_title = 
                { 
                    "Input Keyword", 
                    "輸入關鍵字", 
                    "输入关键字", 
                    "Palabra clave de entrada", 
                    "palavra-chave de entrada", 
                    "ключевое слово ввода", 
                    "ключове слово вводу", 
                    "palavra-chave de entrada",
                    "mot-clé d'entrée" ,
                    "Gebe Stichwort (z.b Halo) ein..."
                };
            // The initializer is written with one string per source line. List position is the
            // column, so moving a line changes which language receives which text. The array still
            // has ten entries and loads without error, so nothing would signal the change.
            _LanguageTable.Add(5, feature_keywordInput_title);







            string[] error_creditPermissionDownload = 
                {
                    "Unable to access your screenshots/clips. Please update \n[See your game clips (Xbox One Only)]\n to Public from the link below",
                    "無法存取截圖和影片, 請點擊按鈕前往XBOX LIVE設定頁面開啟\n[查看您的遊戲短片 (僅限 Xbox One)]\n權限",
                    "无法存取截图和影片, 请点击按钮前往XBOX LIVE设定页面打开\n[查看您的游戏剪辑（仅 Xbox One）]\n权限",
                    "No se puede acceder a tus capturas de pantalla / clips. Por favor, actualiza \n[Ver tus clips de juegos (solo Xbox One)] \n a Público con el siguiente enlace",
                    "Não é possível aceder às tuas capturas de ecrã/clips. Atualiza \n[Ver os teus clips de jogos (Apenas Xbox One)], \n para Público a partir do link abaixo",
                    "Невозможно получить доступ к вашим скриншотам / клипам. Пожалуйста, обновите \n[Просмотр ваших игровых клипов (только для Xbox One)], \n до Public по ссылке ниже.",
                    "Неможливо отримати доступ до ваших знімків екрана/кліпів. Будь ласка, оновіть \n[See your game clips (Xbox One Only)], \n для громадськості за посиланням нижче",
                    "Não é possível aceder às tuas capturas de ecrã/clips. Atualiza \n[Ver os teus clips de jogos (Apenas Xbox One)], \n para Público a partir do link abaixo",
                    "Impossible d'accéder à vos captures d'écran/clips. Veuillez mettre à jour \n[Consulter vos extraits de jeu (Xbox One uniquement)], \n publiquement à partir du lien ci-dessous.", 
                    "Zugriff auf Screenshots / Clips nicht möglich. Bitte aktualisieren Sie \n[Sehen Sie sich Ihre Spielclips (nur Xbox One)]\n über den folgenden Link auf Öffentlich."
                };
            // Several entries contain \n escapes, so the returned string itself carries line
            // breaks around the bracketed setting name. The same holds for key 21 below.
            _LanguageTable.Add(19, error_creditPermissionDownload);

            string[] error_buddyPermissionDownload = 
                {
                    "Your friend turned off access permission of both screenshot and game clip, so DVR HUB for XBOX can't access it.",
                    "你的好友關閉截圖跟影片的觀看權限, 因此無法存取",
                    "你的好友关闭截图跟影片的观看权限, 因此无法存取",
                    "Tu amigo desactivó el permiso de acceso tanto de la captura de pantalla como del clip del juego, por lo que DVR HUB para XBOX no puede acceder a ellos.",
                    "O teu amigo desativou a permissão de acesso à captura de tela e ao clip do jogo, e por isso a DVR HUB for XBOX não consegue aceder a ele",
                    "Ваш друг отключил разрешение на доступ к скриншоту и игровому клипу, поэтому DVR HUB для XBOX не может получить к нему доступ.",
                    "Ваш друг вимкнув дозвіл доступу до знімків екрана та ігрового кліпу, тому до HUB DVR for XBOX він не може отримати доступ.",
                    "O teu amigo desativou a permissão de acesso à captura de tela e ao clip do jogo, e por isso a DVR HUB for XBOX não consegue aceder a ele",
                    "Votre ami a désactivé l'autorisation d'accès à la capture d'écran et au clip du jeu. DVR HUB pour XBOX ne peut donc pas y accéder.",
                    "Ihr Freund hat die Zugriffsberechtigung für Screenshot und Game-Clip deaktiviert, deshalb kann DVR HUB für XBOX nicht darauf zugreifen."
                
                };
            _LanguageTable.Add(20, error_buddyPermissionDownload);

            string[] error_profilePermissionAddFriend =
                {
                        "Unable to access your friend profile. Please update \n[See your friends list (Xbox 360: Friends List)]\n to Public from the link below",
                    "無法存取好友資料, 請點擊下方按鈕前往 XBOX LIVE 設定頁面將\n[查看您的好友名單 (Xbox 360: 好友名單)]\n權限打開",
                    "无法存取好友资料, 请点击下方按钮前往 XBOX LIVE 设定页面将\n[查看您的好友名单 (Xbox 360: 好友名单)]\n权限打开",
                    "No se puede acceder al perfil de tu amigo. Por favor, actualiza \n[Ver lista de amigos (Xbox 360: Lista de amigos)] \n a Público con el siguiente enlace",
                    "Não é possível aceder ao perfil do teu amigo. Atualiza \n[Ver a tua lista de amigos (Xbox 360: Lista de Amigos)], \n para Público a partir do link abaixo",
                    "Невозможно получить доступ к профилю вашего друга. Пожалуйста, обновите \n[Просмотр списка ваших друзей (Xbox 360: список друзей)], \n до Public по ссылке ниже",
                    "Не вдається отримати доступ до вашого профілю друзів. Будь ласка, оновіть \n[See your friends list (Xbox 360: Friends List)]\n до публіки за посиланням нижче",
                    "Não é possível aceder ao perfil do teu amigo. Atualiza \n[Ver a tua lista de amigos (Xbox 360: Lista de Amigos)], \n para Público a partir do link abaixo",
                    "Impossible d'accéder au profil de votre ami. Veuillez mettre à jour \n[Voir votre liste d'amis (Xbox 360 : Liste d'amis)], \n publiquement à partir du lien ci-dessous.", 
                    "Zugriff auf Ihr Freundprofil nicht möglich. Bitte aktualisieren Sie \n[Ihre Freundesliste anzeigen (Xbox 360: Freundesliste)] zu öffnen. \n über den folgenden Link auf Öffentlich"
                
                };
            _LanguageTable.Add(21, error_profilePermissionAddFriend);

            string[] main_showroom = 
                {
                        "Show Room",
                    "展示廳",
                    "展示厅",
                    "sala de exposición",
                    "Show Room",
                    "Выставочный зал",
                    "салон",
                    "Show Room",
                    "Salle d'exposition" ,
                    "Ausstellungsraum"
                
                };
            _LanguageTable.Add(46, main_showroom);

            string[] filter_mostpopular = 
                {
                        "Most Popular",
                        "最受歡迎",
                        "最受欢迎",
                        "Más populares",
                        "Mais popular",
                        "Самые популярные",
                        "Найпопулярніше",
                        "Mais popular",
                        "Le plus populaire", 
                        "Am beliebtesten"
                
                };
            _LanguageTable.Add(94, filter_mostpopular);

            string[] filter_newReleases = 
                {
                        "New releases",
                    "最新發行",
                    "最新发行",
                    "Nuevos lanzamientos",
                    "Novos lançamentos",
                    "Новые релизы",
                    "Нова гра",
                    "Novos lançamentos",
                    "Nouvelles versions",
                    "Neue Veröffentlichungen"
                
                };
            _LanguageTable.Add(95, filter_newReleases);

            string[] load_gameList = 
                {
                        "Loading Game List ...",
                    "讀取遊戲列表中",
                    "讀取遊戲列表中",
                    "Cargando la lista de juegos",
                    "Carregando a lista de jogos",
                    "Загрузка списка игр",
                    "Завантаження списку ігор",
                    "Carregando a lista de jogos",
                    "Chargement de la liste de jeux",
                    "Spieleliste wird geladen"
                
                };
            // Both Chinese columns of key 58 hold the same string, so the two Chinese positions
            // show identical text for this key. For most other keys those two columns differ.
            _LanguageTable.Add(58, load_gameList);

            string[] gameList_mode_xboxGamepass = 
                {
                        "XBOX Game Pass",
                    "XBOX Game Pass",
                    "XBOX Game Pass",
                    "XBOX Game Pass",
                    "XBOX Game Pass",
                    "XBOX Game Pass",
                    "XBOX Game Pass",
                    "XBOX Game Pass",
                    "XBOX Game Pass",
                    "Xbox Game Pass"
                
                };
            _LanguageTable.Add(96, gameList_mode_xboxGamepass);

            string[] gameList_mode_xboxLiveGold = 
                {
                        "Games With Gold",
                    "Games With Gold",
                    "Games With Gold",
                    "Games With Gold",
                    "Games With Gold",
                    "Games With Gold",
                    "Games With Gold",
                    "Games With Gold",
                    "Games With Gold",
                    "Xbox Live Gold"
                
                };
            // Keys 96 and 97 repeat one string across the first nine columns and differ only in
            // the tenth. Only the last language in the order therefore sees other text. Keys 137
            // and 138 follow the same pattern.
            _LanguageTable.Add(97, gameList_mode_xboxLiveGold);

            string[] empty_game_screenshot_and_clip = 
                {
                        "This game has no screenshots or game clips yet",
                    "此遊戲尚未有截圖或錄影片段",
                    "此游戏尚未有截图或录影片段",
                    "Este juego aún no tiene capturas de pantalla ni clips de juego",
                    "Este jogo ainda não tem capturas de ecrã ou clipes de jogos",
                    "В этой игре пока нет скриншотов или игровых клипов.",
                    "У цій грі ще немає скріншотів або кліпів.",
                    "Este jogo ainda não tem capturas de ecrã ou clipes de jogos",
                    "Ce jeu ne dispose pas encore de capture d'écran ou d'extraits de jeu", 
                    "Dieses Spiel hat noch keine Screenshots oder Spielclips"
                
                };
            _LanguageTable.Add(63, empty_game_screenshot_and_clip);

            string[] account_login_setting_softcard_but_cancel = 
                {
                        "Do It Later",
                    "稍後登入",
                    "稍后登入",
                    "Hazlo después",
                    "Faça isso depois",
                    "Сделай это позже",
                    "Зробіть це пізніше",
                    "Faça isso depois",
                    "Fais-le plus tard", 
                    "Später weitermachen..."
                
                };
            _LanguageTable.Add(128, account_login_setting_softcard_but_cancel);

            string[] account_login_setting_softcard_title_whynot = 
                {
                        "Sing in XBOX Live is required to view your XBOX videos and screenshots, and can be changed later in Settings",
                        "需要登入 XBOX Live 才能觀看你XBOX上傳的影片跟截圖, 你也可以稍後從設定頁面中進行更改",
                        "需要登入 XBOX Live 才能观看你XBOX上传的影片跟截图, 你也可以稍后从设定页面中进行更改",
                        "El XBOX Live es necesario para ver tus videos y capturas de pantalla de XBOX, y se puede cambiar más tarde en Ajustes",
                        "O XBOX Live é necessário para veres os teus vídeos e capturas de ecrã da XBOX e pode ser alterado mais tarde nas Definições",
                        "Для просмотра ваших видео и скриншотов XBOX необходим XBOX Live. Можно внести соответствующие изменения в настройки позднее",
                        "XBOX Live потрібен для перегляду відео та знімків екрану XBOX, і їх можна змінити пізніше в меню Налаштування",
                        "O XBOX Live é necessário para veres os teus vídeos e capturas de ecrã da XBOX e pode ser alterado mais tarde nas Definições",
                        "Un code de joueur est requis pour visionner vos vidéos et captures d'écran XBOX et peut être modifié ultérieurement dans les Paramètres.",
                        "Um deine XBOX-Videos und Screenshots anzuzeigen, ist XBOX Live erforderlich. Dies kann später in den Einstellungen geändert werden"
                };
            _LanguageTable.Add(129, account_login_setting_softcard_title_whynot);


            string[] account_login_setting_softcard_btn_now = 
                {
                        "Sign in",
                        "登入",
                        "登录",
                        "Iniciar sesión",
                        "Iniciar sessão",
                        "Войти",
                        "Увійти",
                        "Entrar",
                        "Se connecter", 
                        "Anmelden"
                };
            _LanguageTable.Add(131, account_login_setting_softcard_btn_now);


            string[] account_login_setting_softcard_btn_later = 
                {
                        "Later",
                        "稍後",
                        "稍后",
                        "Luego",
                        "Mais tarde",
                        "Потом",
                        "Пізніше",
                        "Mais tarde",
                        "Plus tard", 
                        "Später"
                };
            _LanguageTable.Add(130, account_login_setting_softcard_btn_later);


            string[] detail_cap = 
                {
                        "Detail",
                        "遊戲資訊",
                        "游戏资讯",
                        "Detalle",
                        "Detalhe",
                        "подробность",
                        "Докладно",
                        "Detalhe",
                        "Détail", 
                        "Details"
                };
            _LanguageTable.Add(11, detail_cap);


            string[] message_content_sqliteIsUpdating = 
                {
                        "List is updating",
                        "更新列表中",
                        "更新列表中",
                        "La lista se está actualizando",
                        "A lista está sendo atualizada",
                        "Список обновляется",
                        "Список оновлюється",
                        "A lista está sendo atualizada",
                        "La liste est mise à jour", 
                        "Liste wird Aktualisiert..."
                };
            _LanguageTable.Add(133, message_content_sqliteIsUpdating);


            string[] message_content_refresh_updating_hint = 
                {
                        "Tip: it may take a while for the new recordings to be uploaded to Xbox Live. Please visit Q&A if you cannot find your new recordings",
                        "提示: 新的截圖跟影像上傳到Xbox Live可能會需要一些時間. 若你找不到你新的截圖跟影像, 請至Q&A中查看可能原因",
                        "提示: 新的截图跟影像上传到Xbox Live可能会需要一些时间. 若你找不到你新的截图跟影像, 请至Q&A中查看可能原因",
                        "Consejo: las nuevas grabaciones pueden tardar un poco en subirse a Xbox Live. Visita la sección de preguntas y respuestas si no puedes encontrar tus nuevas grabaciones",
                        "Dica: o envio de novas gravações para a Xbox Live pode demorar um pouco. Visita Q&A se não consegues encontrar as tuas novas gravações",
                        "Совет: загрузка новых записей в Xbox Live может занять некоторое время. Пожалуйста, посетите «Вопросы и ответы», если вы не можете найти свои новые записи.",
                        "Порада: для завантаження нових записів на Xbox Live може знадобитися деякий час. Будь ласка, відвідайте питання запитання, якщо ви не можете знайти свої нові записи",
                        "Dica: o envio de novas gravações para a Xbox Live pode demorar um pouco. Visita Q&A se não consegues encontrar as tuas novas gravações",
                        "Conseil : le téléchargement des nouveaux enregistrements sur Xbox Live peut prendre un certain temps. Veuillez visiter Q&A si vous ne pouvez pas trouver vos nouveaux enregistrements", 
                        "Tipp: es dauert etwas, bevor die Hochgeladenen Screenshots und Videoaufnahmen zu sehen sind. besuche das Q&A (Fragen&Antworten - achtung, auf Englisch!) und, falls die Screenshots und/oder Videoaufnahmen noch immer nicht angezeigt werden."
                };
            _LanguageTable.Add(135, message_content_refresh_updating_hint);

            string[] message_handle_refresh_updating = 
                {
                        "Tips",
                        "提示",
                        "提示",
                        "Consejo",
                        "Dica",
                        "Совет",
                        "Порада",
                        "Dica",
                        "Conseil", 
                        "Tipps"
                };
            _LanguageTable.Add(134, message_handle_refresh_updating);

            string[] message_handle_dismiss = 
                {
                        "Dismiss",
                        "移除",
                        "移除",
                        "retirar",
                        "remover",
                        "Удалить",
                        "видалити",
                        "remover",
                        "retirer", 
                        "Schließen"
                };
            _LanguageTable.Add(136, message_handle_dismiss);

            string[] download_action_status_cancel = 
                {
                        "Download is canceled",
                        "下載已經被取消",
                        "下載已经被取消",
                        "Descarga cancelada",
                        "Download cancelado",
                        "Загрузка отменена",
                        "Завантаження скасовується",
                        "Download cancelado",
                        "Le téléchargement est annulé", 
                        "Herunterladen abgebrochen"
                };
            _LanguageTable.Add(110, download_action_status_cancel);

            string[] download_action_result_message_unable2shared = 
                {
                        "Downloading, unable to share",
                        "正在下載中, 無法分享截圖影片",
                        "正在下载中, 无法分享截图影片",
                        "Descargando, no se puede compartir",
                        "Fazendo download, não é possível compartilhar",
                        "Загрузка невозможна",
                        "Завантаження не вдається поділитися",
                        "Fazendo download, não é possível compartilhar",
                        "Téléchargement en cours, impossible de partager", 
                        "Lädt herunter, Teilen nicht möglich..."
                };
            _LanguageTable.Add(112, download_action_result_message_unable2shared);


            string[] activity_title_membership = 
                {
                        "Tier",
                        "Tier",
                        "Tier",
                        "Tier",
                        "Tier",
                        "Tier",
                        "Tier",
                        "Tier",
                        "Tier", 
                        "Mitgliedschaft"
                };
            _LanguageTable.Add(137, activity_title_membership);

            string[] activity_title_game_clips = 
                {
                        "Game Clips",
                        "Game Clips",
                        "Game Clips",
                        "Game Clips",
                        "Game Clips",
                        "Game Clips",
                        "Game Clips",
                        "Game Clips",
                        "Game Clips", 
                        "Videoaufnahmen"
                };
            _LanguageTable.Add(138, activity_title_game_clips);

            string[] download_alert_file_existed = 
                {
                        "File existed",
                        "檔案已經存在",
                        "档案已经存在",
                        "Existía el archivo",
                        "Arquivo existia",
                        "Файл существовал",
                        "Файл існував",
                        "Arquivo existia",
                        "Le fichier existait", 
                        "Datei vorhanden"
                };
            _LanguageTable.Add(109, download_alert_file_existed);

            string[] main_title_gameOnSale = 
                {
                        "Games On Sale",
                        "特價遊戲",
                        "特价游戏",
                        "EN OFERTA",
                        "EM PROMOÇÃO",
                        "РАСПРОДАЖА",
                        "Ігри у продажу",
                        "EM PROMOÇÃO",
                        "EN PROMOTION", 
                        "IM ANGEBOT"
                };
            _LanguageTable.Add(47, main_title_gameOnSale);


            string[] filter_game = 
                {
                        "Game",
                        "遊戲",
                        "遊戲",
                        "Juegos",
                        "Os jogos",
                        "Игры",
                        "Гра",
                        "Jogos",
                        "Jeux", 
                        "Spiele"
                };
            _LanguageTable.Add(98, filter_game);

            string[] filter_addOn = 
                {
                        "Add-Ons",
                        "附加元件",
                        "附加元件",
                        "Complementos",
                        "Suplementos",
                        "Надстройки",
                        "Add-Ons",
                        "Complementos",
                        "Extensions", 
                        "Add-Ons"
                };
            _LanguageTable.Add(99, filter_addOn);

            // These entries are plain words with no format placeholder such as {0}. No array in
            // this method contains one, so Description always returns fixed text. Any number, such
            // as a count of days, has to be joined to it by the caller.
            string[] game_DLC_daysUnitTag = 
                {
                        "days",
                        "天",
                        "天",
                        "días",
                        "dias",
                        "дней",
                        "дн",
                        "dias",
                        "jours", 
                        "Tage"
                };
            _LanguageTable.Add(139, game_DLC_daysUnitTag);

            string[] clip_detail_game_clips_handle = 
                {
                        "GAME CLIPS",
                        "遊戲影片",
                        "游戏影片",
                        "CLIPS DEL JUEGO",
                        "CLIPES DE JOGO",
                        "ИГРОВЫЕ КЛИПЫ",
                        "ІГРОВІ КЛІПСИ",
                        "CLIPES DE JOGO",
                        "EXTRAIT DE JEU", 
                        "VIDEOAUFNAHMEN"
                };
            // Key 140 is the largest key Initialize adds. A DESCRIPTION_CONTENT member with a
            // higher value gets no entry from this method, and Description would throw
            // KeyNotFoundException for it.
            _LanguageTable.Add(140, clip_detail_game_clips_handle);

            string[] task_download_canceled_for_storage_full = 
                {
                        "Download was canceled because storage is full",
                        "下載已經被取消, 因為磁碟空間滿了",
                        "下载已经被取消, 因为磁碟空间满了",
                        "La descarga se canceló porque el almacenamiento está lleno",
                        "O download foi cancelado porque o armazenamento está cheio",
                        "Загрузка была отменена, так как хранилище заполнено",
                        "Завантаження скасовано, оскільки сховище заповнене",
                        "O download foi cancelado porque o armazenamento está cheio",
                        "Le téléchargement a été annulé car l'espace de stockage est plein", 
                        "Der Download wurde abgebrochen, da der Speicher voll ist"
                };
            _LanguageTable.Add(113, task_download_canceled_for_storage_full);

            string[] task_download_canceled_for_network_unstable = 
                {
                        "Download was canceled because network is unstable",
                        "下載已經被取消, 因為網路不穩定",
                        "下载已经被取消, 因为网路不稳定",
                        "La descarga se canceló porque la red es inestable",
                        "O download foi cancelado porque a rede está instável",
                        "Загрузка была отменена из-за нестабильности сети",
                        "Завантаження скасовано, оскільки мережа нестабільна",
                        "O download foi cancelado porque a rede está instável",
                        "Le téléchargement a été annulé car le réseau est instable", 
                        "Der Download wurde abgebrochen, da das Netzwerk instabil ist"
                };
            _LanguageTable.Add(111, task_download_canceled_for_network_unstable);

            string[] loading_authorization = 
                {
                        "Authorizing ...",
                        "授權處理中 ...",
                        "授权处理中 ...",
                        "Está autorizando",
                        "Está autorizando",
                        "Авторизует",
                        "Авторизує",
                        "Está autorizando",
                        "Autorise", 
                        "Autorisiert"
                };
            _LanguageTable.Add(75, loading_authorization);

            string[] message_content_gamerTag_search_deprecate = 
                {
                        "Gamertag search is deprecated. Please login with your XBOX Live account to view the most recent gaming screenshots and clips.",
                        "由於Gamertag 搜尋功能已不再使用，請登入你的XBOX LIVE帳號來觀看最新的截圖與錄影片段",
                        "由于Gamertag 搜寻功能已不再使用，请登入你的XBOX LIVE帐号来观看最新的截图与录影片段",
                        "La búsqueda de gamertag está obsoleta. Inicie sesión con su cuenta de XBOX Live para ver las capturas de pantalla y los clips de juegos más recientes.",
                        "A pesquisa de gamertag foi descontinuada. Faça login com sua conta XBOX Live para ver as capturas de tela e clipes de jogos mais recentes.",
                        "Поиск по тегам игрока устарел. Пожалуйста, войдите в свою учетную запись XBOX Live, чтобы просмотреть самые последние игровые скриншоты и клипы.",
                        "Пошук Gamertag застарілий. Будь ласка, увійдіть у свій акаунт XBOX Live, щоб переглянути останні ігрові скріншоти та кліпи.",
                        "A pesquisa de gamertag foi descontinuada. Faça login com sua conta XBOX Live para ver as capturas de tela e clipes de jogos mais recentes.",
                        "La recherche par gamertag est obsolète. Veuillez vous connecter avec votre compte XBOX Live pour voir les captures d'écran et les clips de jeu les plus récents.",
                        "Die Gamertag-Suche ist veraltet. Bitte melden Sie sich mit Ihrem XBOX Live-Konto an, um die neuesten Gaming-Screenshots und -Clips anzuzeigen."
                };
            _LanguageTable.Add(119, message_content_gamerTag_search_deprecate);


            string[] message_handle_continue = 
                {
                        "Continue",
                        "繼續",
                        "继续",
                        "Continuar",
                        "Prosseguir",
                        "Продолжать",
                        "Продовжуйте",
                        "Prosseguir",
                        "Continuer", 
                        "Fortsetzen"
                };
            _LanguageTable.Add(76, message_handle_continue);

            string[] handle_signOut = 
                {
                        "Sign out",
                        "登出",
                        "注销",
                        "Cerrar sesión",
                        "Terminar sessão",
                        "Выйти",
                        "Вийти з аккаунта",
                        "Sair",
                        "Se déconnecter", 
                        "Abmelden"
                };
            _LanguageTable.Add(132, handle_signOut);

            string[] calldown_title_authorization_status = 
                {
                        "Refresh Authorization",
                        "授權更新中",
                        "刷新授权",
                        "Actualizar autorización",
                        "Autorização de atualização",
                        "Обновить авторизацию",
                        "Оновити авторизацію",
                        "Autorização de atualização",
                        "Autorisation d'actualisation", 
                        "Autorisierung aktualisieren"
                };
            _LanguageTable.Add(77, calldown_title_authorization_status);

            string[] message_failed_update_authorization = 
                {
                        "Refresh Authorization Failed",
                        "授權更新失敗",
                        "刷新授权失败",
                        "No se pudo actualizar la autorización",
                        "A atualização da autorização falhou",
                        "Не удалось обновить авторизацию",
                        "Помилка авторизації оновлення",
                        "A atualização da autorização falhou",
                        "L’autorisation d’actualisation a échoué", 
                        "Aktualisierungsautorisierung fehlgeschlagen"
                };
            _LanguageTable.Add(78, message_failed_update_authorization);

            string[] message_content_welcome_msg_login = 
                {
                        "Sign in with your XBOX Live account to view the most recent gaming screenshots and clips.",
                        "請登入你的XBOX LIVE帳號來觀看最新的截圖與錄影片段",
                        "请登入你的XBOX LIVE帐号来观看最新的截图与录影片段",
                        "Inicie sesión con su cuenta de XBOX Live para ver las capturas de pantalla y los clips de juegos más recientes.",
                        "Faça login com sua conta XBOX Live para ver as capturas de tela e clipes de jogos mais recentes.",
                        "Пожалуйста, войдите в свою учетную запись XBOX Live, чтобы просмотреть самые последние игровые скриншоты и клипы.",
                        "Будь ласка, увійдіть у свій акаунт XBOX Live, щоб переглянути останні ігрові скріншоти та кліпи.",
                        "Faça login com sua conta XBOX Live para ver as capturas de tela e clipes de jogos mais recentes.",
                        "Veuillez vous connecter avec votre compte XBOX Live pour voir les captures d'écran et les clips de jeu les plus récents.", 
                        "Bitte melden Sie sich mit Ihrem XBOX Live-Konto an, um die neuesten Gaming-Screenshots und -Clips anzuzeigen."
                };
            _LanguageTable.Add(37, message_content_welcome_msg_login);

            string[] message_hint_signed_in_account = 
                {
                        "Signed in account",
                        "已登入帳號",
                        "登入帐户",
                        "Accedido a la cuenta",
                        "Conta com sessão iniciada",
                        "Вы вошли в аккаунт",
                        "Увійшов в обліковий запис",
                        "Conta com sessão iniciada",
                        "Compte connecté", 
                        "Konto angemeldet"
                };
            _LanguageTable.Add(38, message_hint_signed_in_account);

            string[] message_content_visit_store_hint = 
                {
                        "Login later and browsing games on sale from menu button directly.",
                        "你可以稍後再登入並從選單中直接瀏覽遊戲特價資訊",
                        "你可以稍后再登入并从选单中直接浏览游戏特价资讯",
                        "Inicie sesión más tarde y explore los juegos en oferta directamente desde el botón del menú.",
                        "Faça login mais tarde e navegue pelos jogos à venda diretamente no botão do menu.",
                        "Войдите в систему позже и просматривайте распродажи игр напрямую с помощью кнопки меню.",
                        "Увійдіть пізніше та перегляньте ігри у продажу безпосередньо з кнопки меню.",
                        "Faça login mais tarde e navegue pelos jogos à venda diretamente no botão do menu.",
                        "Connectez-vous plus tard et parcourez directement les jeux en vente à partir du bouton de menu.", 
                        "Melden Sie sich später an und durchsuchen Sie Spiele im Angebot direkt über die Menütaste."
                };
            _LanguageTable.Add(39, message_content_visit_store_hint);

            string[] message_or = 
                {
                        "Or",
                        "或者",
                        "或者",
                        "o",
                        "ou",
                        "или",
                        "або",
                        "ou",
                        "ou alors", 
                        "oder"
                };
            // Key 35 is the last Add. When Initialize returns, every key added above is in the
            // table, and the early-return guard means Initialize itself will not add to or change
            // that set again.
            _LanguageTable.Add(35, message_or);
        }

        /// <summary>
        /// Looks up the array for the key that _Description casts to, then picks a column from the
        /// active language. For example, if Settings.Language equals Settings._CultureInfo[3],
        /// GetCurrentLanguage returns 3 and the index becomes 2. The third entry is returned, which
        /// is the simplifiedChinese position in the order comment. With no match the index is 0,
        /// the first column.
        /// </summary>
        public static string Description(DESCRIPTION_CONTENT _Description)
            {
                // The cast is used unchanged as the key, so DESCRIPTION_CONTENT values and the
                // numbers in Initialize have to agree. A key that was never added, or any key
                // before Initialize has run, throws KeyNotFoundException here rather than
                // returning a default.
                string[] arrayString = _LanguageTable[(int)_Description];

                // GetCurrentLanguage returns 1 to 10 and array positions run 0 to 9, hence the
                // subtraction. This call also performs the device-culture check, so merely
                // fetching text can update Settings.Language.
                int _defaultLanguage = GetCurrentLanguage() - 1;
                if(_defaultLanguage < 0)
                {
                    // Reached only if GetCurrentLanguage returned a value below 1. The index is
                    // then forced to 0, the first column, so the array access below never receives
                    // a negative index.
                    _defaultLanguage = 0;
                }

                // Only the string is returned, never the array, so callers cannot alter the table
                // through the result. The array must be longer than the index. With language 10
                // the index is 9, the last of ten entries.
                return arrayString[_defaultLanguage];
            }
        
        /// <summary>
        /// Returns the culture string for the active column. If Settings.Language matched entry k,
        /// for k from 2 to 10, the result is that same entry k. If nothing matched, the result is
        /// entry 1. Entry 0 is never returned, because GetCurrentLanguage gives at least 1.
        /// </summary>
        public static string GetCurrentCulture()
        {
            // The index here is the raw 1-to-10 value, not the zero-based position Description
            // uses. Settings._CultureInfo therefore needs eleven entries, indices 0 to 10, and
            // _CultureInfo[k] corresponds to array position k-1 in Initialize.
            return GameTubePortable.Helpers.Settings._CultureInfo[GetCurrentLanguage()];
        }

        /// <summary>
        /// Turns Settings.Language into a column number from 1 to 10 by comparing it with
        /// Settings._CultureInfo entries as exact, case-sensitive strings. Entry 0 is handled
        /// first: a setting equal to it is replaced by the device culture name before matching.
        /// Entries 2 to 10 are then tried in order, and the first equal one gives its own index.
        /// Anything else gives 1, including a null setting or a value equal to entry 1.
        /// </summary>
        private static int GetCurrentLanguage()
        {
            // Read fresh on each call, so a change to the setting takes effect at the very next
            // Description or GetCurrentCulture call.
            string _Language = GameTubePortable.Helpers.Settings.Language;
            // Only a starting value; every branch below assigns it again before the return.
            int _defaultLanguage = 1;

            // A setting equal to entry 0 makes the code adopt the device culture. Both the local
            // copy and Settings.Language are overwritten, so later calls compare the stored
            // culture name directly instead of entry 0.
            if(_Language == GameTubePortable.Helpers.Settings._CultureInfo[0])
            {
                // CultureInfo.CurrentCulture.Name has the language-region form, such as en-GB.
                // That text must equal one of entries 2 to 10 exactly. If en-GB equals none of
                // them, the chain ends in the final else and the result is 1. A culture whose
                // region is not listed therefore gets the first column, even when its language has
                // a column of its own.
                GameTubePortable.Helpers.Settings.Language = _Language = System.Globalization.CultureInfo.CurrentCulture.Name;
            }

            // The branches test entries 2 to 10 in ascending order and stop at the first equal
            // one, so if two entries held the same string the lower index would win. Entry 1 needs
            // no branch of its own because the final else already yields 1.
            if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[2])
            {
                _defaultLanguage = 2;
            }
            else if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[3])
            {
                // Worked case: a setting equal to entry 3 returns 3. Description then reads
                // position 2, the simplifiedChinese column in the order comment, and
                // GetCurrentCulture returns entry 3 itself.
                _defaultLanguage = 3;
            }
            else if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[4])
            {
                _defaultLanguage = 4;
            }
            else if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[5])
            {
                _defaultLanguage = 5;
            }
            else if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[6])
            {
                _defaultLanguage = 6;
            }
            else if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[7])
            {
                _defaultLanguage = 7;
            }
            else if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[8])
            {
                _defaultLanguage = 8;
            }
            else if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[9])
            {
                _defaultLanguage = 9;
            }
            else if (_Language == GameTubePortable.Helpers.Settings._CultureInfo[10])
            {
                // 10 is the highest value returned. After Description subtracts one, it selects
                // position 9, the tenth column of each array.
                _defaultLanguage = 10;
            }
            else
            {
                // Reached for any value that equals none of entries 2 to 10. An unknown or
                // mistyped culture name therefore falls back to the first column instead of
                // causing an error.
                _defaultLanguage = 1;
            }

            return _defaultLanguage;
        }
    }
}
