using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralsaza.Client.Services;
using Newtonsoft.Json;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using Ralsaza.Client.Api;
using Ralsaza.Client.Api.Implementation;

namespace Ralsaza.Client
{
	public sealed class RalsazaApi
	{
		#region Fields

		private readonly IContext _context;

		private readonly IAccountApi _accountApi;

		private readonly IPassageApiV0 _passageApiV0;

		private readonly IPassageApiV1 _passageApiV1;

		#endregion

		#region Initialize

		/// <summary>
		/// Konstruktør
		/// </summary>
		/// <param name="context"></param>
		public RalsazaApi(IContext context)
		{
			_context = context;

			_accountApi = new AccountApi(context.Resolve<ILoginService>(), context.Resolve<IAccountService>());
			_passageApiV0 = new PassageApiV0(context.Resolve<IPassageServiceV0>());
			_passageApiV1 = new PassageApiV1(context.Resolve<IPassageServiceV1>());
		}

		#endregion

		#region Methods

		#region Account Api

		/// <summary>
		/// Logger inn en Ralsaza-bruker.
		/// </summary>
		/// <param name="credentials"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, Model.Account>> LoginAsync(Credentials credentials)
		{
			var either = await Execute(_accountApi.LoginAsync(credentials), _context.Resolve<INavigator>());

			if (either.HasValue)
				_context.Login(credentials, either.Right);

			return either;
		}

		/// <summary>
		/// Logger inn en Ralsaza-bruker.
		/// </summary>
		/// <param name="pincode"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, Model.Account>> LoginAsync(string pincode)
		{
			var credentials = new Credentials(_context.Server, _context.Username, _context.SecurityCode, pincode);
			var either = await Execute(_accountApi.LoginAsync(_context, pincode), _context.Resolve<INavigator>());

			if (either.HasValue)
				_context.Login(credentials, either.Right);

			return either;
		}

		/// <summary>
		/// Endrer passord.
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, Tuple<string, Message>>> ChangePasswordAsync(ChangePasswordEventArgs args)
		{
			var navigator = _context.Resolve<INavigator>();
			var either = await Execute(_accountApi.ChangePasswordAsync(args), navigator);

			if (either.HasValue)
			{
				_context.SecurityCode = either.Right.Item1;

				navigator.Show(either.Right.Item2);
			}

			return either;
		}

		/// <summary>
		/// Endrer pinkode.
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, Tuple<string, Message>>> ChangePincodeAsync(ChangePincodeByPincodeEventArgs args)
		{
			var navigator = _context.Resolve<INavigator>();
			var either = await Execute(_accountApi.ChangePincodeAsync(args), navigator);

			if (either.HasValue)
			{
				_context.Pincode = either.Right.Item1;

				navigator.Show(either.Right.Item2);
			}

			return either;
		}

		/// <summary>
		/// Endrer pinkode.
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, Model.Account>> ChangePincodeAsync(ChangePincodeByPasswordEventArgs args)
		{
			var navigator = _context.Resolve<INavigator>();
			var either = await Execute(_accountApi.ChangePincodeAsync(args), navigator);

			if (either.HasValue)
			{
				_context.Pincode = args.NewPincode;

				navigator.Show(new Message(MessageType.Info, AccountStrings.PincodeUpdateTitle, AccountStrings.PincodeUpdated));
			}

			return either;
		}

		#endregion

		#region PassageApiV0

        /// <summary>
        /// Henter ut lock-status fra ralsaza.
        /// </summary>
        /// <returns></returns>
        public async Task<Either<ErrorResponse, ApiV0.Model.Passage.Lockstatus>> GetLockstatusAsync()
        {
            return await Execute(_passageApiV0.GetLockstatusAsync(), _context.Resolve<INavigator>());
        }

        /// <summary>
        /// Henter ut alle gyldige "nøkler" fra Ralsaza.
        /// </summary>
        /// <returns></returns>
        public async Task<Either<ErrorResponse, IEnumerable<ApiV0.Model.Passage.KeyInLock>>> GetKeysV0Async()
		{
			return await Execute(_passageApiV0.GetKeysAsync(), _context.Resolve<INavigator>());
		}

		/// <summary>
		/// Henter ut alle gyldige logger fra Ralsaza.
		/// </summary>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, IEnumerable<ApiV0.Model.Passage.DoormanLog>>> GetLogsV0Async()
		{
			return await Execute(_passageApiV0.GetLogsAsync(), _context.Resolve<INavigator>());
		}

		/// <summary>
		/// Henter ut alle gyldige loggnumre.
		/// </summary>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, IEnumerable<ApiV0.Model.Passage.JourNumber>>> GetJournumbersV0Async()
		{
			return await Execute(_passageApiV0.GetJournumbersAsync(), _context.Resolve<INavigator>());
		}

		/// <summary>
		/// Låser.
		/// </summary>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, string>> LockAsync()
		{
			return await Execute(_passageApiV0.LockAsync(), _context.Resolve<INavigator>());
		}

		/// <summary>
		/// Aktiverer en nøkkel.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, string>> ActivateAsync(ApiV0.Model.Passage.KeyInLock key)
		{
			return await Execute(_passageApiV0.ActivateAsync(key), _context.Resolve<INavigator>());
		}

		/// <summary>
		/// Deaktiverer en nøkkel.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, string>> DeactivateAsync(ApiV0.Model.Passage.KeyInLock key)
		{
			return await Execute(_passageApiV0.DeactivateAsync(key), _context.Resolve<INavigator>());
		}

		#endregion

		#region PassageApiV1

		/// <summary>
		/// Henter ut database locks fra Ralsaza.
		/// </summary>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, IEnumerable<Either<ErrorResponse, ApiV1.Model.Passage.Lockstatus>>>> GetLocksAsync()
		{
			return await Execute(Task.Run(() => from locks in _passageApiV1.GetLocks() from statuses in locks.SelectMany(_passageApiV1.GetLockstatus) select statuses), _context.Resolve<INavigator>());
		}

        /// <summary>
		/// Henter ut alle gyldige "nøkler" fra Ralsaza.
		/// </summary>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, IEnumerable<ApiV1.Model.Passage.DoormanKey>>> GetKeysAsync()
        {
            return await Execute(_passageApiV1.GetKeysAsync(), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Henter ut gitt "nøkkel" fra Ralsaza.
		/// </summary>
		/// <param name="keyId">Id til keyen.</param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, ApiV1.Model.Passage.DoormanKey>> GetKeyAsync(int keyId)
        {
            return await Execute(_passageApiV1.GetKeyAsync(keyId), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Henter ut "systemnøkkel" fra Ralsaza.
		/// </summary>
		/// <param name="keyId"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, ApiV1.Model.Passage.DoormanKey>> GetServiceKeyAsync(int keyId)
        {
            return await Execute(_passageApiV1.GetServiceKeyAsync(keyId), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Henter ut alle gyldige logger fra Ralsaza.
		/// </summary>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, IEnumerable<ApiV1.Model.Passage.DoormanLog>>> GetLogsAsync()
        {
            return await Execute(_passageApiV1.GetLogsAsync(), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Låser.
		/// </summary>
		/// <param name="id">Dørnummer</param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, string>> LockAsync(int id)
        {
            return await Execute(_passageApiV1.LockAsync(id), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Låser opp.
		/// </summary>
		/// <param name="id">Dørnummer</param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, string>> UnlockAsync(int id)
        {
            return await Execute(_passageApiV1.UnlockAsync(id), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Henter ut alle gyldige loggnumre.
		/// </summary>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, IEnumerable<ApiV1.Model.Passage.JourNumber>>> GetJournumbersAsync()
        {
            return await Execute(_passageApiV1.GetJournumbersAsync(), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Aktiverer en nøkkel.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, string>> ActivateAsync(ApiV1.Model.Passage.DoormanKey key)
        {
            return await Execute(_passageApiV1.ActivateAsync(key), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Deaktiverer en nøkkel.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, string>> DeactivateAsync(ApiV1.Model.Passage.DoormanKey key)
        {
            return await Execute(_passageApiV1.DeactivateAsync(key), _context.Resolve<INavigator>());
        }

        /// <summary>
		/// Setter opp eller oppdaterer en nøkkel.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public async Task<Either<ErrorResponse, int>> CreateOrUpdateAsync(ApiV1.Model.Passage.DoormanKey key)
        {
            return key.Id == 0
                 ? await Execute(_passageApiV1.CreateAsync(key), _context.Resolve<INavigator>())
                 : await Execute(_passageApiV1.UpdateAsync(key), _context.Resolve<INavigator>());
        }

        /// <summary>
        /// Sletter en nøkkel.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public async Task<Either<ErrorResponse, string>> DeleteAsync(ApiV1.Model.Passage.DoormanKey key)
        {
            return await Execute(_passageApiV1.DeleteAsync(key), _context.Resolve<INavigator>());
        }

		#endregion
		#endregion

		#region Helpers

		private static Message GetErrorMessage(ErrorResponse errorResponse)
        {
            return new Message(MessageType.Error, errorResponse.ErrorMessage, errorResponse.DetailedMessage);
        }

        /// <summary>
        /// En usedig wrapper, slik at man får en tastaturlås mens tasken man venter på kjører.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task"></param>
        /// <param name="navigator"></param>
        /// <returns></returns>
        private async Task<Either<ErrorResponse, T>> Execute<T>(Task<Either<ErrorResponse, T>> task, INavigator navigator)
        {
            using (new NavigatorContext(navigator))
            {
                var either = await task;
                if (!either.HasValue && either.Left.ErrorCode != ErrorCodes.PasswordCancellation)
                    navigator.Show(GetErrorMessage(either.Left));

                return either;
            }
        }
        #endregion

        #region Local types

        /// <summary>
        /// Denne er laget for å hindre at ting popper opp i bakgrunnen.
        /// </summary>
        private sealed class NavigatorContext : IDisposable
        {
            #region Fields

            private readonly INavigator _navigator;

            #endregion

            #region Initialize

            public NavigatorContext(INavigator navigator)
            {
                _navigator = navigator;

                _navigator.IsLoading = true;
            }

            #endregion

            #region Methods

            public void Dispose()
            {
                _navigator.IsLoading = false;
            }

            #endregion
        }
        #endregion
    }
}
