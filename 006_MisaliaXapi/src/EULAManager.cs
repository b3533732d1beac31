/*
 * Supplies the French consent texts and button labels for the EULA panel. Each comes from an async
 * method whose body has no await, so every call returns an already completed task. Callers can
 * await them with Task.WhenAll, as they would slower lookups, without changing how the panel is
 * filled. The policy texts embed color, underline and link rich-text tags meant for the
 * TextMeshProUGUI fields that display them.
 */
using Misalia.Portal;
using System.Threading.Tasks;

namespace Misalia.Xapi
{
    public static class EULAManager
    {
        /// <summary>
        /// Public, so other code can read it; GetConsorPolicy also passes it to string.Format as
        /// the argument at index 1.
        /// </summary>
        public const string CONTACT_US = "https://games-portal.example/footer/support";

        /// <summary>
        /// Composite format string whose two {0} placeholders both receive the university name, so
        /// the institution is named twice in the second paragraph. Paragraphs are split by blank
        /// lines. A literal brace added anywhere here would have to be doubled, or string.Format
        /// throws FormatException.
        /// </summary>
        private const string POLICY_CONSOR =
            "Misalia vous propose une expérience personnalisée selon votre profil, pour s'adapter à vos goûts et votre manière d'apprendre. De plus, nous vous offrirons des recommandations de ressources pédagogiques optimisées pour votre cursus et vos besoins, de manière évolutive tout au long de votre parcours.\n\n" +
            "Pour cela, nous vous informons que vos données d'utilisation des jeux et du portail web, vos données d'inscription pédagogique, et vos données d'identification sont collectées et utilisées par Misalia et par votre établissement d'enseignement {0}, en les liant à votre compte Misalia, avec l'accord de {0} garanti par son adhésion à l'association Savoirs en Jeu qui administre le projet Misalia.\n\n" +
            "Dans le cadre de l'enseignement, les données seront utilisées de manière nominative pour permettre à vos enseignants de suivre au mieux vos progrès et adapter leur enseignement.\n\n" +
            "Dans le cadre de la recherche, les données seront pseudonymisées et utilisées pour des projets d'ampleur internationale pour améliorer la pédagogie universitaire et aider les étudiants à réussir. Vous aurez si vous le souhaitez l'occasion de participer à des enquêtes destinées à faire avancer la recherche au bénéfice de tous. Nous comptons sur vous !\n\n" +
            "Les données seront conservées par Misalia pour une durée d'un maximum de 2 ans en base active, au terme de laquelle un archivage administratif sera réalisé. Les données seront dès lors anonymisées pour un suivi statistique national.\n\n" +
            "Pour en savoir plus sur les données que nous collectons ainsi que leur traitement, vous pouvez vous référer aux conditions générales d'utilisation d'Misalia, disponibles sur : <color=blue><u><link=https://games-portal.example/footer/mentionsLegales>https://games-portal.example/footer/mentionsLegales</link></u></color>\n\n" +
            "Vous pouvez accéder aux données vous concernant, les rectifier, demander leur effacement ou exercer votre droit à la limitation du traitement de vos données. Vous pouvez retirer à tout moment votre consentement au traitement de vos données.\n" +
            "Consultez le site <color=blue><u><link=https://www.cnil.fr/>cnil.fr</link></u></color> pour plus d'informations sur vos droits.\n" +
            "Pour exercer ces droits ou pour toute question sur le traitement de vos données dans ce dispositif, vous pouvez contacter le délégué à la protection des données personnelles d'Misalia à l'adresse électronique suivante : <color=blue><u><link=contact@games-portal.example>contact@games-portal.example</link></u></color>.\n" +
            "Si vous estimez, après nous avoir contactés, que vos droits \"Informatique et Libertés\" ne sont pas respectés, vous pouvez adresser une réclamation à la CNIL.\n\n" +
            "Nous soulignons que ces données seront toujours exploitées avec l'éthique d'un service public, dans une optique non-lucrative. La démarche d'Misalia se situe non dans un objectif de profit, mais d'intérêt général.";


        /// <summary>
        /// Shown for a user connection that has no university name. It ends with a question that
        /// the accept and decline buttons answer. It is returned unformatted, so braces here need
        /// no escaping.
        /// </summary>
        private const string POLICY_GUEST =
            "Misalia vous propose une expérience personnalisée selon votre profil, pour s'adapter à vos goûts et votre manière de découvrir de nouvelles connaissances.\n\n" +

            "Pour cela, nous avons besoin que vous acceptiez que vos données d'utilisation des jeux et du portail web et vos données d'identification soient collectées et utilisées par Misalia.\n\n" +

            "Si vous ne le souhaitez pas, Misalia respecte votre décision et vous permet néanmoins de jouer: les jeux n'intégreront simplement pas de personnalisation, et les données d'utilisation seront alors récupérées de manière entièrement anonyme, sans lien avec votre compte ou votre identité, pour des utilisations dans le seul cadre de recherche scientifique et de statistiques.\n\n" +

            "Pour en savoir plus sur les données que nous collectons ainsi que leur traitement, vous pouvez vous référer aux conditions générales d'utilisation d'Misalia, disponibles sur : <color=blue><u><link=https://games-portal.example/footer/mentionsLegales>https://games-portal.example/footer/mentionsLegales</link></u></color>\n\n" +

            "Vous pouvez accéder aux données vous concernant, les rectifier, demander leur effacement ou exercer votre droit à la limitation du traitement de vos données. Vous pouvez retirer à tout moment votre consentement au traitement de vos données.\n" +
            "Consultez le site <color=blue><u><link=https://www.cnil.fr/>cnil.fr</link></u></color> pour plus d'informations sur vos droits.\n" +
            "Pour exercer ces droits ou pour toute question sur le traitement de vos données dans ce dispositif, vous pouvez contacter le délégué à la protection des données personnelles d'Misalia à l'adresse électronique suivante : <color=blue><u><link=contact@games-portal.example>contact@games-portal.example</link></u></color>.\n" +
            "Si vous estimez, après nous avoir contactés, que vos droits \"Informatique et Libertés\" ne sont pas respectés, vous pouvez adresser une réclamation à la CNIL.\n\n" +

            "Nous soulignons que ces données seront toujours exploitées avec l'éthique d'un service public, dans une optique non-lucrative. La démarche d'Misalia se situe non dans un objectif de profit, mais d'intérêt général.\n\n" +

            "Accepter la collection et la liaison à votre compte Misalia des données d'utilisation de ce jeu ?";

        /// <summary>
        /// Plain text without tags, shown for a guest connection where the only button is OK.
        /// </summary>
        private const string POLICY_ANONYMOUS =
            "Ce jeu collecte des données sur les interactions qui y sont effectuées par le joueur ou la joueuse. " +
            "Celles-ci sont utilisées uniquement à des fins de recherche, de médiation et d'amélioration du jeu. " +
            "Elles sont collectées de manière anonyme via un identifiant aléatoire, et aucune donnée personnelle n'est collectée.";

        /// <summary>
        /// Lowercase labels that the controller writes into the TextMeshProUGUI child of the accept
        /// and decline buttons.
        /// </summary>
        private const string BTN_ACCEPT = "autoriser";
        private const string BTN_DECLINE = "refuser";
        /// <summary>
        /// Label for the sole button of the anonymous notice, which is the decline button
        /// relabelled and so reports a refusal.
        /// </summary>
        private const string BTN_OK = "OK";


        /// <summary>
        /// Example: universityName "X" yields the consortium text with both placeholders replaced
        /// by X. A null name leaves those spots empty, since string.Format writes null arguments as
        /// empty strings.
        /// </summary>
        public static async Task<string> GetConsorPolicy(string universityName)
        {
            return string.Format(POLICY_CONSOR, universityName, CONTACT_US);
        }

        /// <summary>
        /// Returns the constant unchanged; the Task wrapper lets it be awaited alongside the button
        /// labels.
        /// </summary>
        public static async Task<string> GetGuestPolicy()
        {
            return POLICY_GUEST;
        }

        /// <summary>
        /// Used only on the guest path, paired with GetOkText.
        /// </summary>
        public static async Task<string> GetAnonymousPolicy()
        {
            return POLICY_ANONYMOUS;
        }

        /// <summary>
        /// Used on every user connection, whichever policy is chosen.
        /// </summary>
        public static async Task<string> GetAcceptText()
        {
            return BTN_ACCEPT;
        }

        /// <summary>
        /// Requested only when no university name is found, since only the guest policy offers a
        /// decline button.
        /// </summary>
        public static async Task<string> GetDeclineText()
        {
            return BTN_DECLINE;
        }

        /// <summary>
        /// Paired with the anonymous policy in a guest connection.
        /// </summary>
        public static async Task<string> GetOkText()
        {
            return BTN_OK;
        }
    }
}
