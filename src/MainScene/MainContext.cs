/*
 * Configures the main scene's container: it binds the six model interfaces to their classes, binds
 * three signals for injection only, ties nine signals to their commands, and pairs eleven views
 * with mediators.
 */
using strange.extensions.context.impl;

namespace MainScene
{
	/// <summary>
	/// Binds the models, the signals, each view to its mediator and each signal to its command.
	/// </summary>
	public class MainContext : Context
	{
		protected override void mapBindings()
		{
			BindSingleton<IHeroModel, HeroModel>();
			BindSingleton<IHeroSkillStatusModel, HeroSkillStatusModel>();
			BindSingleton<IMonsterModel, MonsterModel>();
			BindSingleton<IPartnersModel, PartnersModel>();
			BindSingleton<IQuakeModel, QuakeModel>();
			BindSingleton<IPropsMode, PropsMode>();

			// DamageSignal, UPBossHPSignal and SwitchScenesSignal start no command here;
			// HitCommand and HeroSkillCommand dispatch them through injected properties.
			BindSignal<DamageSignal>();
			BindSignal<UPBossHPSignal>();
			BindSignal<SwitchScenesSignal>();

			// RewardSignal re-enters this table: HitCommand dispatches it on a kill, which runs
			// RewardCommand. HeroSkillSignal and PartnerSignal likewise run their own commands
			// again when those commands dispatch Refresh.
			BindCommand<StartSignal, StartCommand>();
			BindCommand<HeroActionSignal, HeroActionCommand>();
			BindCommand<ChallengeBossSignal, ChallengeBossCommand>();
			BindCommand<RewardSignal, RewardCommand>();
			BindCommand<OfflineRewardSignal, OfflineRewardCommand>();
			BindCommand<HeroSkillSignal, HeroSkillCommand>();
			BindCommand<PartnerSignal, PartnerCommand>();
			BindCommand<QuakeSignal, QuakeCommand>();
			BindCommand<PropsSignal, PropsCommand>();

			BindMediator<InfoView, InfoMediator>();
			BindMediator<MonsterView, MonsterMediator>();
			BindMediator<HeroSkillView, HeroSkillMediator>();
			BindMediator<OfflineRewardView, OfflineRewardMediator>();
			BindMediator<PartnersView, PartnersMediator>();
			BindMediator<PartnersUIView, PartnersUIMediator>();
			BindMediator<PropsView, PropsMediator>();
			BindMediator<QuakeView, QuakeMediator>();
			BindMediator<RandomRewardView, RandomRewardMediator>();
			BindMediator<ShowBigCheckpointView, ShowBigCheckpointMediator>();
			BindMediator<UpdateHeroView, UpdateHeroMediator>();
		}
	}
}
